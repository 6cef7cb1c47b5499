/*
 * Changes a product's unit by restoring the product by identity and letting the aggregate apply
 * the new UnidadeProduto. Only when that is a real change does it save the product with
 * synchronization commands built from the request, in one unit of work. Unlike the rename path, no
 * uniqueness check is made across products.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Produtos
{
    internal sealed class CasoUsoAlterarUnidadeProduto : CommandHandler<AlterarUnidadeProduto>
    {
        private readonly RepositorioProduto repositorioProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarUnidadeProduto(
            RepositorioProduto repositorioProduto,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoProduto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioProduto = repositorioProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarUnidadeProduto request, CancellationToken cancellationToken)
        {
            var produto = await repositorioProduto
                .Restaurar(new IdentidadeProduto(request.Identidade), cancellationToken).NoSync();
            if (produto is null)
                return Resultado.Evento(new ProdutoNaoEncontrado(request.Identidade));

            // The raw string is wrapped in UnidadeProduto before the aggregate sees it. A request
            // carrying the current unit yields NenhumaAlteracaoFoiRealizada and an empty result,
            // with nothing saved or synchronized.
            var novaUnidade = new UnidadeProduto(request.NovaUnidade);
            var eventos = produto.AlterarUnidade(novaUnidade);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialised only once a real change is known, so not-found and
            // no-op requests create no synchronization work.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The product save and the synchronization save share unitOfWork.Context, and Commit
            // comes last, so they are committed together.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioProduto.Salvar(produto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The result event carries the request's values, not values read back from the
            // aggregate.
            return Resultado.Evento(new UnidadeProdutoAlterado(
                request.Identidade, request.NovaUnidade));
        }
    }
}
