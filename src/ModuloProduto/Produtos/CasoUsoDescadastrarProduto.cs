/*
 * Removes a product only when nothing refers to it. The product is restored, its reference total
 * is requested over the bus, and a non-zero total is refused. Otherwise the removal and the
 * synchronization commands built from the request are committed in one unit of work, and
 * ProdutoDescadastrado is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Produtos
{
    internal sealed class CasoUsoDescadastrarProduto : CommandHandler<DescadastrarProduto>
    {
        private readonly Bus bus;
        private readonly RepositorioProduto repositorioProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarProduto(
            Bus bus,
            RepositorioProduto repositorioProduto,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoProduto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioProduto = repositorioProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarProduto request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeProduto(request.Identidade);

            // A missing product is reported before any reference query is sent over the bus.
            var produto = await repositorioProduto.Restaurar(identidade, cancellationToken).NoSync();
            if (produto is null)
                return Resultado.Evento(new ProdutoNaoEncontrado(request.Identidade));

            // Any positive Total blocks removal. For example, a total of 3 returns
            // NaoPermitidoDescadastrarProdutoComSubordinados with nothing removed, while 0 lets
            // the removal proceed.
            var somaReferenciasProduto = await CalcularReferenciasProduto(identidade, cancellationToken).NoSync();
            if (somaReferenciasProduto.Total > 0)
                return Resultado.Evento(
                    new NaoPermitidoDescadastrarProdutoComSubordinados(request.Identidade));

            // Synchronization is initialised only after both guards pass, so a refused request
            // leaves no synchronization work behind.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Remover receives the restored aggregate rather than the bare identity. It runs
                // in the same Context as the synchronization save, so both are committed together.
                await repositorioProduto.Remover(produto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ProdutoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Sends the ObterSomaReferenciasProduto query through the bus and returns its typed
        /// answer, of which the handler reads only Total.
        /// </summary>
        private Task<SomaReferenciasProduto> CalcularReferenciasProduto(
            IdentidadeProduto identidade, CancellationToken cancellationToken)
            => bus.Send<SomaReferenciasProduto>(new ObterSomaReferenciasProduto(
                identidade.Valor), cancellationToken);
    }
}
