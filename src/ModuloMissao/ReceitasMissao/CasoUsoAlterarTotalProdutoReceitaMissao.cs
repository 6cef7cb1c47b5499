/*
 * Changes the total product quantity of an existing ReceitaMissao, keyed by a receita id together
 * with a mission identity. Handle rebuilds that composite key from the request ids, restores the
 * aggregate, converts the optional new total into a QuantidadeProdutoLegacy and applies it. If the
 * aggregate reports no change, the handler returns without saving. Otherwise it initializes
 * synchronization commands built from the request and saves the aggregate and the synchronization
 * in one unit of work. After the commit it returns TotalProdutoReceitaMissaoAlterado carrying the
 * requested value.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model.Extensions;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using QuantidadeProdutoLegacy = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto.QuantidadeProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.ReceitasMissao
{
    internal sealed class CasoUsoAlterarTotalProdutoReceitaMissao :
        CommandHandler<AlterarTotalProdutoReceitaMissao>
    {
        private readonly RepositorioReceitaMissao repositorioReceitaMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarTotalProdutoReceitaMissao(
            RepositorioReceitaMissao repositorioReceitaMissao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceitaMissao = repositorioReceitaMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarTotalProdutoReceitaMissao request,
            CancellationToken cancellationToken)
        {
            // The mission part of the key comes from the service order, operation and talhao ids.
            // Together with the receita id it forms IdentidadeReceitaMissao, so Restaurar is asked
            // for the record matching all four ids.
            var identidadeMissao = new IdentidadeMissao(
                new IdentidadeContratoOperacional(
                    new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                    new IdentidadeOperacao(request.IdentidadeOperacao)),
                new IdentidadeTalhao(request.IdentidadeTalhao));
            var identidadeReceita = new IdentidadeReceita(request.IdentidadeReceita);

            var receitaMissao = await this.repositorioReceitaMissao.Restaurar(
                new IdentidadeReceitaMissao(
                    identidadeReceita,
                    identidadeMissao),
                cancellationToken).NoSync();

            // A missing ReceitaMissao yields ReceitaMissaoNaoEncontrada, and nothing is saved or
            // synchronized.
            if (receitaMissao == null)
            {
                return Resultado.Evento(
                    new ReceitaMissaoNaoEncontrada(
                        request.IdentidadeReceita,
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao));
            }

            // A null request total is passed on as a null quantity rather than rejected. A value
            // such as 12.5 becomes QuantidadeProdutoLegacy(12.5).
            var quantidadeProduto = request.NovoTotalProduto != null
                ? new QuantidadeProdutoLegacy(request.NovoTotalProduto.Value)
                : null;

            var eventos = receitaMissao.AlterarTotalProduto(
                quantidadeProduto);

            // Only a NenhumaAlteracaoFoiRealizada among the aggregate's events stops the flow. Any
            // other events the aggregate produced are not returned; the caller gets the event
            // built at the end instead.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialized before the unit of work opens, so that its Salvar
            // shares the unit of work's Context with the aggregate save.
            var sincronizacao = await this.sincronizador.Inicializar(
                this.comandosSincronizacao.CriarComandos(
                    request),
                cancellationToken).NoSync();

            // Commit is reached only when both saves complete. An exception skips it, and the
            // using block disposes the unit of work.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioReceitaMissao.Salvar(
                    receitaMissao,
                    unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(
                    unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(
                new TotalProdutoReceitaMissaoAlterado(
                    request.IdentidadeReceita,
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.IdentidadeTalhao,
                    request.NovoTotalProduto));
        }
    }
}
