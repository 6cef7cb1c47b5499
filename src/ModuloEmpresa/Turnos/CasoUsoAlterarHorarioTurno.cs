/*
 * Handles the command that changes a shift's start and end hours. It restores the shift, converts
 * the request's hours into TimeOfDay values and lets the aggregate apply them. The result is
 * persisted only when the aggregate reports a change. The sequence matches the other shift
 * handler: a not-found event when the shift is absent, then a synchronization session built from
 * the request. Finally a single unit of work saves the shift and the session before one Commit.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Mathematics.Model.Dimensions.Time;
using Solribex.Mathematics.Model.TimeDate;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Turnos
{
    internal sealed class CasoUsoAlterarHorarioTurno
        : CommandHandler<AlterarHorarioTurno>
    {
        private readonly RepositorioTurno repositorioTurno;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTurno comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarHorarioTurno(
            RepositorioTurno repositorioTurno,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTurno comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioTurno = repositorioTurno;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarHorarioTurno request, CancellationToken cancellationToken)
        {
            Turno turno = await repositorioTurno.Restaurar(
                new IdentidadeTurno(request.Identidade),
                cancellationToken
            ).NoSync();

            // Without a shift there is nothing to change, so no hour conversion or synchronization
            // happens.
            if (turno == null)
                return Resultado.Evento(new TurnoNaoEncontrado(request.Identidade));

            // Each hour is wrapped in Hour and read as time elapsed since midnight; for example, a
            // HoraInicio of 8 becomes the time of day eight hours after midnight. This handler
            // does not compare inicio with fim.
            var inicio = TimeOfDay.FromTimeElapsedFromMidnight(new Hour(request.HoraInicio));
            var fim = TimeOfDay.FromTimeElapsedFromMidnight(new Hour(request.HoraFim));

            DomainEventCollection eventos =
                   turno.AlterarHorario(inicio,fim);

            // If the aggregate reports no change, the handler returns without creating a sync
            // session or opening a unit of work.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken
            ).NoSync();

            // The shift and the sync session are written through the same context, so the single
            // Commit covers both.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTurno.Salvar(turno, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the hours exactly as received in the request, not the converted
            // TimeOfDay values.
            return Resultado.Evento(
                new HorarioTurnoAlterado(
                    request.Identidade,
                    request.HoraInicio,
                    request.HoraFim
                )
            );
        }
    }
}
