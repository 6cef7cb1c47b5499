/*
 * Maps sensor-event messages to sequences of Command objects with five CriarComandos overloads
 * chosen by message type. They match the alarm, expense and maintenance event contracts one for
 * one.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosSensor
{
    public interface ProvedorComandosSincronizacaoEventoSensor
    {
        IEnumerable<Command> CriarComandos(AlterarNomeEventoSensor mensagem);

        IEnumerable<Command> CriarComandos(AlterarValorPadraoEventoSensor mensagem);

        IEnumerable<Command> CriarComandos(AlterarUnidadeMedidaEventoSensor mensagem);

        /// <summary>
        /// Registration is the overload that takes an extra int identidade.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarEventoSensor mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarEventoSensor mensagem);
    }
}
