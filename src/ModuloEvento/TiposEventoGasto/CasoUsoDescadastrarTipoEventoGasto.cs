/*
 * Removes a TipoEventoGasto only when nothing refers to it. The handler restores the aggregate by
 * identity, then sends a reference-sum query over the bus. If the total is positive it refuses;
 * otherwise it removes the aggregate and saves the synchronization through one unit of work.
 * Outcomes are returned as events: not found, blocked by subordinates, or removed.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoGasto
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Dados;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoGasto;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
    using Solribex.Dominio.Aplicacao;

    internal sealed class CasoUsoDescadastrarTipoEventoGasto : CommandHandler<DescadastrarTipoEventoGasto>
    {
        private readonly Bus bus;
        private readonly RepositorioTipoEventoGasto repositorioTipoEventoGasto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTipoEventoGasto(Bus bus, RepositorioTipoEventoGasto repositorioTipoEventoGasto, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoGasto comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioTipoEventoGasto = repositorioTipoEventoGasto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoEventoGasto request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeTipoEventoGasto(request.Identidade);
            // A null result means no aggregate exists for this identity. The method reports
            // TipoEventoGastoNaoEncontrado and skips the reference query.
            var tipoEventoGasto = await repositorioTipoEventoGasto.Restaurar(identidade, cancellationToken).NoSync();
            if (tipoEventoGasto is null)
                return Resultado.Evento(new TipoEventoGastoNaoEncontrado(request.Identidade));

            // References are counted only after the aggregate is known to exist. Only a Total
            // above zero, for example 1, blocks removal; a Total of 0 lets it continue.
            var referenciasTipoEventoGasto = await CalcularReferenciasTipoEventoGasto(identidade, cancellationToken).NoSync();
            if (referenciasTipoEventoGasto.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarTipoEventoGastoComSubordinados(identidade.Valor));

            // Synchronization commands are built from the same request and prepared before the
            // unit of work opens. Their Salvar then joins the removal in the same context.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Remover receives the restored aggregate, not just the identity, and it writes
                // through the shared context.
                await repositorioTipoEventoGasto.Remover(tipoEventoGasto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit follows both writes, so an exception in either skips it before the using
                // block disposes the unit of work.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new TipoEventoGastoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Wraps the raw identity value in ObterSomaReferenciasTipoEventoGasto and returns the bus
        /// task without awaiting it. The caller awaits the task and reads Total.
        /// </summary>
        private Task<SomaReferenciasTipoEventoGasto> CalcularReferenciasTipoEventoGasto(IdentidadeTipoEventoGasto identidade, CancellationToken cancellationToken)
        {
            var requisicao = new ObterSomaReferenciasTipoEventoGasto(identidade.Valor);
            return bus.Send(requisicao, cancellationToken);
        }
    }
}
