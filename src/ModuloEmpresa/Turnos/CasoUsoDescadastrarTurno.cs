/*
 * Deletes a shift. It restores the Turno aggregate and returns TurnoNaoEncontrado if it is absent.
 * Otherwise it removes the aggregate and saves a synchronization session built from the request
 * within one unit of work, then reports TurnoDescadastrado. Unlike rename and reassign, there is
 * no no-change case: any shift that is found is removed.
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
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoDescadastrarTurno : CommandHandler<DescadastrarTurno>
    {
        private readonly RepositorioTurno repositorioTurno;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTurno comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTurno(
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

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTurno request, CancellationToken cancellationToken)
        {
            IdentidadeTurno identidade = new IdentidadeTurno(request.Identidade);
            // The aggregate is restored rather than only checked for existence because Remover
            // takes the aggregate itself.
            Turno turno = await repositorioTurno.Restaurar(identidade, cancellationToken).NoSync();

            if (turno == null)
                return Resultado.Evento(new TurnoNaoEncontrado(request.Identidade));

            // The synchronization commands are built from the request before the unit of work
            // starts; only saving the session happens inside it.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The removal and the synchronization session share the unit-of-work context and
                // the single Commit below.
                await repositorioTurno.Remover(turno, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new TurnoDescadastrado(request.Identidade));
        }
    }
}
