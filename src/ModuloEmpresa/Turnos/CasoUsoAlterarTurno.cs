/*
 * Updates a shift in full by sending three separate commands over the bus: rename, change hours
 * and reassign company. It returns the events of all three, concatenated in that order.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Turnos
{
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
    using Solribex.Domain.Application.Messaging;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoAlterarTurno : CommandHandler<AlterarTurno>
    {
        private readonly Bus bus;

        public CasoUsoAlterarTurno(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarTurno request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // Results are never inspected, so a failure event from one command, such as
            // NomeTurnoJaExiste, does not stop the following commands, and an earlier change is
            // not undone when a later one fails.
            eventos.AddRange(
                await bus.Send(new AlterarNomeTurno(request.Identidade, request.NovoNome), cancellationToken).NoSync());

            eventos.AddRange(
                await bus.Send(new AlterarHorarioTurno(request.Identidade, request.HoraInicio, request.HoraFim), cancellationToken).NoSync());

            eventos.AddRange(
                await bus.Send(new ReassociarEmpresaTurno(request.Identidade, request.NovaEmpresa), cancellationToken).NoSync());

            return eventos;
        }
    }
}
