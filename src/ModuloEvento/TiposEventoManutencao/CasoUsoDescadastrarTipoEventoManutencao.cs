/*
 * Removes a TipoEventoManutencao only when nothing refers to it. The handler first restores the
 * aggregate by identity, then asks the bus for the summed references to that identity. If the sum
 * is positive it stops with a rejection event. Otherwise it prepares synchronization commands,
 * then removes the aggregate and saves the synchronization within one unit of work. Every outcome
 * is returned as an event list, not an exception: not found, blocked by subordinates, or removed.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoManutencao
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Dados;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoManutencao;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
    using Solribex.Dominio.Aplicacao;

    internal sealed class CasoUsoDescadastrarTipoEventoManutencao : CommandHandler<DescadastrarTipoEventoManutencao>
    {
        private readonly Bus bus;
        private readonly RepositorioTipoEventoManutencao repositorioTipoEventoManutencao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoManutencao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTipoEventoManutencao(Bus bus, RepositorioTipoEventoManutencao repositorioTipoEventoManutencao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoManutencao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioTipoEventoManutencao = repositorioTipoEventoManutencao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoEventoManutencao request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeTipoEventoManutencao(request.Identidade);
            // Restoring first gives both the existence check and the aggregate instance that
            // Remover needs later. A null result ends the call with
            // TipoEventoManutencaoNaoEncontrado.
            var tipoEventoManutencao = await repositorioTipoEventoManutencao.Restaurar(identidade, cancellationToken).NoSync();
            if (tipoEventoManutencao is null)
                return Resultado.Evento(new TipoEventoManutencaoNaoEncontrado(request.Identidade));

            // The reference query runs only for an existing aggregate. Removal is refused when
            // Total is above zero; for example, a Total of 2 returns the rejection carrying the
            // identity value.
            var referenciasTipoEventoManutencao = await CalcularReferenciasTipoEventoManutencao(identidade, cancellationToken).NoSync();
            if (referenciasTipoEventoManutencao.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarTipoEventoManutencaoComSubordinados(identidade.Valor));

            // Sync commands are initialized outside the transaction. The returned object must be
            // saved with unitOfWork.Context so it is covered by the same Commit.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin is awaited before either write touches the context.
                await unitOfWork.Begin().NoSync();
                await repositorioTipoEventoManutencao.Remover(tipoEventoManutencao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit runs only after Remover and the synchronization save both complete. If
                // either throws, Commit is skipped and the unit of work is still disposed.
                unitOfWork.Commit();
            }

            // The result echoes the identity string from the request.
            return Resultado.Evento(new TipoEventoManutencaoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Sends ObterSomaReferenciasTipoEventoManutencao with the raw identity value and hands
        /// back the bus task unawaited. Handle awaits it and inspects Total.
        /// </summary>
        private Task<SomaReferenciasTipoEventoManutencao> CalcularReferenciasTipoEventoManutencao(IdentidadeTipoEventoManutencao identidade, CancellationToken cancellationToken)
        {
            var requisicao = new ObterSomaReferenciasTipoEventoManutencao(identidade.Valor);
            return bus.Send(requisicao, cancellationToken);
        }
    }
}
