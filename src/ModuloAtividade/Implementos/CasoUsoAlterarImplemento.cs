/*
 * Handles a combined edit of an implement by splitting it into five single-field commands: name,
 * manufacturer, width, maneuver time and company. Each command goes through the bus in that order,
 * and each send is awaited before the next begins. The events each one returns are appended, in
 * send order, to a single list that becomes the reply.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    internal sealed class CasoUsoAlterarImplemento : CommandHandler<AlterarImplemento>
    {
        private readonly Bus bus;

        public CasoUsoAlterarImplemento(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarImplemento request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // No unit of work is shared across these sends, so each command is processed on its
            // own. If a later Send throws, the earlier commands have already run, but their events
            // are not returned.
            eventos.AddRange(await this.bus.Send(new AlterarNomeImplemento(request.Identidade, request.NovoNome),cancellationToken).NoSync());

            eventos.AddRange(await this.bus.Send(new AlterarFabricanteImplemento(request.Identidade, request.Fabricante),cancellationToken).NoSync());

            eventos.AddRange(await this.bus.Send(new AlterarLarguraImplemento(request.Identidade, request.Largura),cancellationToken).NoSync());

            eventos.AddRange(await this.bus.Send(new AlterarTempoManobraImplemento(request.Identidade, request.TempoManobra),cancellationToken).NoSync());

            eventos.AddRange(await this.bus.Send(new ReassociarEmpresaImplemento(request.Identidade, request.NovaEmpresa),cancellationToken).NoSync());

            return eventos;
        }
    }
}
