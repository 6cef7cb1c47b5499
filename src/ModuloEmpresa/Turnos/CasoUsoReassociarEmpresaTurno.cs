/*
 * Moves a shift to another company. It restores the Turno, checks that the target company exists
 * and applies the change to the aggregate. It persists only when the aggregate reports a real
 * change, saving the aggregate with a synchronization session in one unit of work and then
 * reporting EmpresaTurnoReassociada. A missing shift, a missing company and an unchanged company
 * each return early without writing anything.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Turnos
{
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoReassociarEmpresaTurno : CommandHandler<ReassociarEmpresaTurno>
    {
        private readonly RepositorioTurno repositorioTurno;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTurno comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarEmpresaTurno(
            RepositorioTurno repositorioTurno,
            RepositorioEmpresa repositorioEmpresa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTurno comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTurno = repositorioTurno;
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReassociarEmpresaTurno request, CancellationToken cancellationToken)
        {
            Turno turno = await repositorioTurno.Restaurar(new IdentidadeTurno(request.Identidade), cancellationToken).NoSync();

            // A missing shift is reported before the company is looked up, so a request naming
            // neither reports only TurnoNaoEncontrado.
            if (turno == null)
                return Resultado.Evento(new TurnoNaoEncontrado(request.Identidade));

            IdentidadeEmpresa empresa = new IdentidadeEmpresa(request.NovaEmpresa);
            // The company is checked before the no-change test, so reassigning a shift to its
            // current company id reports EmpresaNaoEncontrada if that company no longer exists.
            bool empresaEncontrada = await repositorioEmpresa.Existe(empresa, cancellationToken).NoSync();
            if (!empresaEncontrada)
                return Resultado.Evento(new EmpresaNaoEncontrada(empresa.Valor));

            var eventos = turno.AlterarEmpresa(empresa);

            // When the company is the same as before, nothing is saved and no event is returned.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is opened only once a change is confirmed, then saved alongside the
            // aggregate under the one Commit.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTurno.Salvar(turno, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new EmpresaTurnoReassociada(request.Identidade, request.NovaEmpresa));
        }
    }
}
