/*
 * Turns implement messages into synchronization commands, covering the implement's lifecycle,
 * company association, manufacturer, width and maneuver time. Each overload returns an
 * IEnumerable<Command> of the type Sincronizador.Inicializar consumes. Only CadastrarImplemento
 * comes with an extra int identidade next to the message.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    public interface ProvedorComandosSincronizacaoImplemento
    {
        IEnumerable<Command> CriarComandos(AlterarNomeImplemento mensagem);
        IEnumerable<Command> CriarComandos(CadastrarImplemento mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarImplemento mensagem);
        IEnumerable<Command> CriarComandos(ReassociarEmpresaImplemento mensagem);
        IEnumerable<Command> CriarComandos(AlterarFabricanteImplemento mensagem);
        IEnumerable<Command> CriarComandos(AlterarLarguraImplemento mensagem);
        IEnumerable<Command> CriarComandos(AlterarTempoManobraImplemento mensagem);
    }
}
