/*
 * Renames a shift. It restores the Turno aggregate and applies the new name to it in memory. It
 * persists only when the name actually changed and no other shift already uses it, writing the
 * aggregate and a synchronization session built from the request in one unit of work, then reports
 * NomeTurnoAlterado. The early exits return TurnoNaoEncontrado, NomeTurnoJaExiste or no event, and
 * none of them writes anything.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Turnos
{
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoAlterarNomeTurno : CommandHandler<AlterarNomeTurno>
    {
        private readonly RepositorioTurno repositorioTurno;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTurno comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTurno(
            RepositorioTurno repositorioTurno,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTurno comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTurno = repositorioTurno;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTurno request, CancellationToken cancellationToken)
        {
            // The aggregate is restored first because both the no-change test and the later Salvar
            // work on this same instance.
            Turno turno = await repositorioTurno.Restaurar(new IdentidadeTurno(request.Identidade), cancellationToken).NoSync();

            if (turno == null)
                return Resultado.Evento(new TurnoNaoEncontrado(request.Identidade));

            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);
            var eventos = turno.AlterarNome(nomeEntidade);

            // This runs before the uniqueness query, so submitting the shift's current name ends
            // here with no events instead of being rejected as a duplicate of itself.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The rename is already applied to the in-memory turno here; returning on a duplicate
            // just drops it, since nothing has been saved.
            bool nomeEncontrado = await repositorioTurno.NomeExiste(nomeEntidade, cancellationToken).NoSync();
            if (nomeEncontrado)
                return Resultado.Evento(new NomeTurnoJaExiste(nomeEntidade.Valor));

            // The synchronization commands are derived from the request and the session is opened
            // before the unit of work, so only its Salvar runs inside it.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The aggregate and the synchronization session are written through the same
                // unit-of-work context and followed by a single Commit.
                await repositorioTurno.Salvar(turno, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeTurnoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
