/*
 * Renames a block. The handler loads the block, applies the new name to the aggregate, and stops
 * with no events if nothing changed. It then rejects a name the repository already holds. Only
 * after those checks does it save the block and the synchronization records for the request in one
 * unit of work.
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

    internal sealed class CasoUsoAlterarNomeBloco : CommandHandler<AlterarNomeBloco>
    {
        private readonly RepositorioBloco repositorioBloco;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoBloco comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeBloco(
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeBloco request, CancellationToken cancellationToken)
        {
            var bloco = await this.repositorioBloco.Restaurar(new IdentidadeBloco(request.Identidade), cancellationToken).NoSync();

            if (bloco == null)
            {
                return Resultado.Evento(new BlocoNaoEncontrado(request.Identidade));
            }

            // The aggregate is renamed in memory before the uniqueness check; if that check fails,
            // the changed aggregate is simply not saved.
            var nomeEntidade = new Solribex.Dominio.Modelo.NomeEntidade(request.NovoNome);
            var eventos = bloco.AlterarNome(nomeEntidade);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // This query runs only after the aggregate reports a real change, so a no-change
            // rename never reaches the repository; a taken name returns NomeBlocoJaExiste with the
            // wrapped value.
            if (await this.repositorioBloco.NomeExiste(nomeEntidade, cancellationToken).NoSync())
            {
                return Resultado.Evento(new NomeBlocoJaExiste(nomeEntidade.Valor));
            }

            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The block and its synchronization records are saved through the same context and
            // committed together.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioBloco.Salvar(bloco, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event echoes the raw name from the request.
            return Resultado.Evento(new NomeBlocoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
