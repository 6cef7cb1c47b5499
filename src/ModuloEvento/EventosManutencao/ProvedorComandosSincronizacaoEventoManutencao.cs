/*
 * Maps maintenance-event messages to sequences of Command objects through five CriarComandos
 * overloads, resolved at compile time from the message type. They cover name, default value and
 * unit-of-measure changes and the registration lifecycle.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosManutencao
{
    public interface ProvedorComandosSincronizacaoEventoManutencao
    {
        IEnumerable<Command> CriarComandos(AlterarNomeEventoManutencao mensagem);

        IEnumerable<Command> CriarComandos(AlterarValorPadraoEventoManutencao mensagem);

        IEnumerable<Command> CriarComandos(AlterarUnidadeMedidaEventoManutencao mensagem);

        /// <summary>
        /// Registration also takes an int identidade supplied by the caller.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarEventoManutencao mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarEventoManutencao mensagem);
    }
}
