/*
 * Maps expense-event messages to sequences of Command objects with five CriarComandos overloads
 * selected by message type. They cover name, default value and unit changes, plus registration and
 * unregistration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosGasto
{
    public interface ProvedorComandosSincronizacaoEventoGasto
    {
        IEnumerable<Command> CriarComandos(AlterarNomeEventoGasto mensagem);

        IEnumerable<Command> CriarComandos(AlterarValorPadraoEventoGasto mensagem);

        IEnumerable<Command> CriarComandos(AlterarUnidadeMedidaEventoGasto mensagem);

        /// <summary>
        /// Only registration receives an int identidade beside the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarEventoGasto mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarEventoGasto mensagem);
    }
}
