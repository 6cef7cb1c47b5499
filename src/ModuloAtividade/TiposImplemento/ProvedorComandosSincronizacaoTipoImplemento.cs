/*
 * Maps implement-type messages to synchronization commands, covering renames, lifecycle changes
 * and reassociation with an implement checklist. Results are IEnumerable<Command> for
 * Sincronizador.Inicializar. Only the registration overload receives the extra int identidade.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplemento
{
    public interface ProvedorComandosSincronizacaoTipoImplemento
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoImplemento mensagem);
        IEnumerable<Command> CriarComandos(ReassociarChecklistImplemento mensagem);
        IEnumerable<Command> CriarComandos(CadastrarTipoImplemento mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarTipoImplemento mensagem);
    }
}
