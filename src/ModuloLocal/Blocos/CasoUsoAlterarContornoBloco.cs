/*
 * Replaces or clears the contour of a block. The handler loads the block and wraps the requested
 * points in a Geometria, or passes null when none are given. It lets the aggregate decide whether
 * the contour changed. When it did, the block and the synchronization records for the request are
 * saved in one unit of work, and ContornoBlocoAlterado is returned.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;

    internal sealed class CasoUsoAlterarContornoBloco : CommandHandler<AlterarContornoBloco>
    {
        private readonly RepositorioBloco repositorioBloco;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoBloco comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarContornoBloco(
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarContornoBloco request, CancellationToken cancellationToken)
        {
            var bloco = await this.repositorioBloco.Restaurar(new IdentidadeBloco(request.Identidade), cancellationToken).NoSync();

            if (bloco == null)
            {
                return Resultado.Evento(new BlocoNaoEncontrado(request.Identidade));
            }

            // A null contour is handed to the aggregate as null; otherwise the points are copied
            // into a new array and wrapped in a Geometria.
            var contorno = request.NovoContorno is null
                ? null
                : new Geometria(request.NovoContorno.ToArray());

            // A NenhumaAlteracaoFoiRealizada from the aggregate ends the call with no events,
            // skipping synchronization and saving.
            var eventos = bloco.AlterarContorno(contorno);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The block and its synchronization records share unitOfWork.Context, and Commit
            // follows both saves.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioBloco.Salvar(bloco, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // ToArray runs again here, so the event gets its own array taken from the request
            // rather than the one inside the Geometria.
            return Resultado.Evento(new ContornoBlocoAlterado(request.Identidade, request.NovoContorno?.ToArray()));
        }
    }
}
