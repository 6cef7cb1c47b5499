/*
 * Maps alarm-event messages to sequences of Command objects with five CriarComandos overloads
 * chosen by message type. The same shape repeats in the expense, maintenance and sensor event
 * contracts.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosAlarme
{
    public interface ProvedorComandosSincronizacaoEventoAlarme
    {
        IEnumerable<Command> CriarComandos(AlterarNomeEventoAlarme mensagem);

        IEnumerable<Command> CriarComandos(AlterarValorPadraoEventoAlarme mensagem);

        IEnumerable<Command> CriarComandos(AlterarUnidadeMedidaEventoAlarme mensagem);

        /// <summary>
        /// Registration takes an extra int identidade from the caller, while the other four
        /// overloads take only their message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarEventoAlarme mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarEventoAlarme mensagem);
    }
}
