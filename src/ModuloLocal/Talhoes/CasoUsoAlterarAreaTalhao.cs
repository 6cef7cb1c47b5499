/*
 * Changes or clears the area of a talhao and saves the result together with its synchronization
 * commands in one unit of work. The steps are to restore the aggregate, convert the requested
 * value to a domain area, let the aggregate decide whether anything changed, and only then open a
 * sync session and persist both. The handler returns a not-found event, no event when nothing
 * changed, or an event carrying the requested area.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Area;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    internal sealed class CasoUsoAlterarAreaTalhao : CommandHandler<AlterarAreaTalhao>
    {
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTalhao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarAreaTalhao(RepositorioTalhao repositorioTalhao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTalhao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTalhao = repositorioTalhao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarAreaTalhao request, CancellationToken cancellationToken)
        {
            Talhao talhao = await repositorioTalhao.Restaurar(new IdentidadeTalhao(request.Identidade), cancellationToken).NoSync();
            if (talhao == null)
                return Resultado.Evento(new TalhaoNaoEncontrado(request.Identidade));

            // A null NovaArea becomes a null Hectare, which asks the aggregate to clear the area;
            // a value such as 12.5 becomes new Hectare(12.5).
            Hectare? area = request.NovaArea == null ? (Hectare?)null : new Hectare(request.NovaArea.Value);

            // The aggregate compares against its current area; setting the same value yields
            // NenhumaAlteracaoFoiRealizada.
            DomainEventCollection eventos = talhao.AlterarArea(area);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Sync commands come from the request itself, so they mirror what was asked rather
            // than the aggregate's final state.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Talhao and sync session are saved in the same context so they commit together.
                await unitOfWork.Begin().NoSync();
                await repositorioTalhao.Salvar(talhao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event echoes request.NovaArea, which may be null when the area was cleared.
            return Resultado.Evento(new AreaTalhaoAlterada(request.Identidade, request.NovaArea));
        }
    }
}
