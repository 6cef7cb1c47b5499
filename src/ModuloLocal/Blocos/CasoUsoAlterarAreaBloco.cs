/*
 * Changes the area of a block. The handler loads the block and converts the requested value into a
 * Hectare, or null when no value is given. It lets the aggregate decide whether anything changed.
 * When something did, it saves the block together with the synchronization records for the request
 * in one unit of work and reports AreaBlocoAlterada.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Mathematics.Model.Dimensions.Area;

    internal sealed class CasoUsoAlterarAreaBloco : CommandHandler<AlterarAreaBloco>
    {
        private readonly RepositorioBloco repositorioBloco;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoBloco comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarAreaBloco(
            RepositorioBloco repositorioBloco,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoBloco comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioBloco = repositorioBloco;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarAreaBloco request, CancellationToken cancellationToken)
        {
            var bloco = await this.repositorioBloco.Restaurar(new IdentidadeBloco(request.Identidade), cancellationToken).NoSync();

            if (bloco == null)
            {
                return Resultado.Evento(new BlocoNaoEncontrado(request.Identidade));
            }

            // A missing NovaArea becomes a null Hectare?, which is passed to the aggregate as is;
            // for example, NovaArea 12.5 becomes new Hectare(12.5).
            var area = request.NovaArea.HasValue
                ? new Hectare(request.NovaArea.Value)
                : (Hectare?)null;

            // If the aggregate reports NenhumaAlteracaoFoiRealizada, nothing is synchronized or
            // saved and no events are returned.
            var eventos = bloco.AlterarArea(area);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The block and its synchronization records share unitOfWork.Context, and Commit comes
            // only after both saves.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioBloco.Salvar(bloco, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries request.NovaArea, the raw nullable value, not the Hectare built
            // above.
            return Resultado.Evento(new AreaBlocoAlterada(request.Identidade, request.NovaArea));
        }
    }
}
