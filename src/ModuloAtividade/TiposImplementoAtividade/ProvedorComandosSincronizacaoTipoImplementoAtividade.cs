/*
 * Builds synchronization commands for implement-type-activity messages, covering registration,
 * removal, characteristic changes and changes to the implement-type recommendation. Every overload
 * takes only the message, with no identidade, and returns IEnumerable<Command> for
 * Sincronizador.Inicializar.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplementoAtividade
{
    public interface ProvedorComandosSincronizacaoTipoImplementoAtividade
    {
        IEnumerable<Command> CriarComandos(CadastrarTipoImplementoAtividade mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarTipoImplementoAtividade mensagem);
        IEnumerable<Command> CriarComandos(AlterarCaracteristicasTipoImplementoAtividade mensagem);
        IEnumerable<Command> CriarComandos(AlterarRecomendacaoTipoImplemento mensagem);
    }
}
