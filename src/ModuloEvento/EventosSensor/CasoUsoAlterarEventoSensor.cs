/*
 * Applies a full edit of a sensor event by splitting it into three narrower commands (name,
 * default value, unit of measure) sent over the bus in sequence. Each send is awaited before the
 * next, and the events each one returns are appended to one list in that order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosSensor
{
    internal sealed class CasoUsoAlterarEventoSensor
        : CommandHandler<AlterarEventoSensor>
    {
        private readonly Bus bus;

        public CasoUsoAlterarEventoSensor(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarEventoSensor request,
                                                            CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // Não é necessário verificar todos os valores.
            // o métodos AlterarNome, AlterarValorPadrao e os de mais irão verificar os valores novos contra os atuais.
            eventos.AddRange(await bus.Send(new AlterarNomeEventoSensor(request.Identidade, request.NovoNome),
                                            cancellationToken).NoSync());

            // Returned events are not inspected, so a rejection event from the name step does not
            // stop the value and unit commands from being sent.
            eventos.AddRange(await bus.Send(new AlterarValorPadraoEventoSensor(request.Identidade, request.ValorPadrao), cancellationToken).NoSync());

            eventos.AddRange(await bus.Send(new AlterarUnidadeMedidaEventoSensor(request.Identidade, request.NovoUnidadeMedida),
                                            cancellationToken).NoSync());
            // The result can mix success and rejection events from the three steps.
            return eventos;
        }
    }
}
