/*
 * Splits one combined alarm-event change into three separate commands for the name, the default
 * value and the unit of measure, and sends each through the bus with the same identity. The sends
 * run one after another in that order, each awaited before the next starts. The events from all
 * three handlers are gathered into one list in that order and returned.
 */
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosAlarme
{
    internal sealed class CasoUsoAlterarEventoAlarme : CommandHandler<AlterarEventoAlarme>
    {
        private readonly Bus bus;

        public CasoUsoAlterarEventoAlarme(
            Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarEventoAlarme request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // Each result is added even when a step reports that nothing was found or changed, so
            // the caller receives one combined list and no step stops the ones after it.
            eventos.AddRange(await bus.Send(new AlterarNomeEventoAlarme(request.Identidade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarValorPadraoEventoAlarme(request.Identidade, request.ValorPadrao), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarUnidadeMedidaEventoAlarme(request.Identidade, request.NovoUnidadeMedida), cancellationToken).NoSync());

            return eventos;
        }
    }
}
