/*
 * Splits a combined block update into the single-field commands for name, area and contour, sends
 * each through the bus, and returns all their events together.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;

    internal sealed class CasoUsoAlterarBloco : CommandHandler<AlterarBloco>
    {
        private readonly Bus bus;

        public CasoUsoAlterarBloco(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarBloco request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // Each Send is awaited before the next and its events are appended in order; a failure
            // event returned by one command does not stop the others.
            eventos.AddRange(await this.bus.Send(new AlterarNomeBloco(request.Identidade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await this.bus.Send(new AlterarAreaBloco(request.Identidade, request.NovaArea), cancellationToken).NoSync());
            // A null NovoContorno stays null instead of becoming an empty array.
            eventos.AddRange(await this.bus.Send(new AlterarContornoBloco(request.Identidade, request.NovoContorno?.ToArray()), cancellationToken).NoSync());

            return eventos;
        }
    }
}
