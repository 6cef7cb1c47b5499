/*
 * Handles a combined change to an occupation event by splitting it into a rename command and a
 * unit-of-measure command. Both are sent one after the other through the bus, and the events from
 * each are returned in that order. No unit of work spans the two sends, so each command is
 * processed and persisted by its own handler.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosOcupacao
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Modelo;

    internal sealed class CasoUsoAlterarEventoOcupacao : CommandHandler<AlterarEventoOcupacao>
    {
        private readonly Bus bus;

        public CasoUsoAlterarEventoOcupacao(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarEventoOcupacao request, CancellationToken cancellationToken)
        {
            // Both sub-commands are sent even when the first one reports a not-found or
            // duplicate-name event.
            var eventos = new List<EventMessage>();

            eventos.AddRange(await this.bus.Send(new AlterarNomeEventoOcupacao(request.Identidade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await this.bus.Send(new AlterarUnidadeMedidaEventoOcupacao(request.Identidade, request.NovoUnidadeMedida), cancellationToken).NoSync());

            return eventos;
        }
    }
}
