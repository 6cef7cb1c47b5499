/*
 * Applies a full talhao edit by sending separate rename, area and boundary commands through the
 * bus and joining the events they return. Each sub-command runs its own handler and unit of work.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    internal sealed class CasoUsoAlterarTalhao : CommandHandler<AlterarTalhao>
    {
        private readonly Bus bus;

        public CasoUsoAlterarTalhao(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarTalhao request, CancellationToken cancellationToken)
        {
            List<EventMessage> eventos = new List<EventMessage>();

            // The commands run in this order: name, then area, then boundary. An event such as
            // NomeTalhaoJaExiste does not stop the later commands.
            eventos.AddRange(await bus.Send(new AlterarNomeTalhao(request.Identidade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarAreaTalhao(request.Identidade, request.NovaArea), cancellationToken).NoSync());
            // Because each handler commits on its own, an exception in a later command leaves
            // earlier changes saved.
            eventos.AddRange(await bus.Send(new AlterarContornoTalhao(request.Identidade, request.NovoContorno?.ToArray()), cancellationToken).NoSync());

            // Parts that were unchanged add no events, so this list can be empty.
            return eventos;
        }
    }
}
