/*
 * Removes a product type only when nothing refers to it. The aggregate is loaded by identity, a
 * reference count is obtained by sending a query over the bus, and a positive total blocks the
 * removal. When removal is allowed, synchronization commands are prepared from the request. The
 * removal and the synchronization are then written through one unit of work and committed
 * together. Each outcome, including refusals, comes back as an event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoTipoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.TiposProduto
{
    internal sealed class CasoUsoDescadastrarTipoProduto : CommandHandler<DescadastrarTipoProduto>
    {
        private readonly Bus bus;
        private readonly RepositorioTipoProduto repositorioTipoProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTipoProduto(Bus bus, RepositorioTipoProduto repositorioTipoProduto, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoProduto comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioTipoProduto = repositorioTipoProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoProduto request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeTipoProduto(request.Identidade);
            
            var tipoProduto = await repositorioTipoProduto.Restaurar(identidade, cancellationToken).NoSync();
            // Existence is checked before references, so an unknown identity reports
            // TipoProdutoNaoEncontrado without sending the count query.
            if (tipoProduto == null) return Resultado.Evento(new TipoProdutoNaoEncontrado(request.Identidade));
            
            var referenciasTipoProduto = await CalcularReferenciasTipoProduto(identidade, cancellationToken).NoSync();
            // Any positive total refuses: a total of 1 or of 3 both return
            // NaoPermitidoDescadastrarTipoProdutoComSubordinados. Only 0 lets the removal proceed.
            if (referenciasTipoProduto.Total > 0) return Resultado.Evento(new NaoPermitidoDescadastrarTipoProdutoComSubordinados(identidade.Valor));
            
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            // Removal and synchronization use the same context and are committed by the single
            // Commit call.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTipoProduto.Remover(tipoProduto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new TipoProdutoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Delegates the count to whatever handles ObterSomaReferenciasTipoProduto on the bus and
        /// returns its SomaReferenciasTipoProduto, whose Total is the only field read here.
        /// </summary>
        private Task<SomaReferenciasTipoProduto> CalcularReferenciasTipoProduto(IdentidadeTipoProduto identidade, CancellationToken cancellationToken)
        {
            return bus.Send<SomaReferenciasTipoProduto>(new ObterSomaReferenciasTipoProduto(identidade.Valor), cancellationToken);
        }
    }
}
