/*
 * Removes an occupation event type only if it exists and nothing refers to it. Handle restores the
 * aggregate and asks the bus for the sum of references to its identity. It refuses with a single
 * result event when the type is missing or the total is above zero. When both checks pass, it
 * starts a synchronization session, then removes the aggregate and saves the session in one unit
 * of work before committing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoOcupacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using static System.Threading.Tasks.ThreadingExtensions;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoOcupacao
{
    internal sealed class CasoUsoDescadastrarTipoEventoOcupacao : CommandHandler<DescadastrarTipoEventoOcupacao>
    {
        /// <summary>
        /// The bus is used only to send the reference-count query, so the count does not come from
        /// the repository.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTipoEventoOcupacao(Bus bus, RepositorioTipoEventoOcupacao repositorioTipoEventoOcupacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoOcupacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioTipoEventoOcupacao = repositorioTipoEventoOcupacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoEventoOcupacao request, System.Threading.CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeTipoEventoOcupacao(request.Identidade);

            TipoEventoOcupacao tipoEventoOcupacao = await repositorioTipoEventoOcupacao.Restaurar(identidade, cancellationToken).NoSync();
            if (tipoEventoOcupacao == null)
                return Resultado.Evento(new TipoEventoOcupacaoNaoEncontrado(request.Identidade));

            SomaReferenciasTipoEventoOcupacao referenciasTipoEventoOcupacao = await CalcularReferenciasTipoEventoOcupacao(identidade, cancellationToken).NoSync();
            // Any total above zero blocks removal, and only a total of exactly zero lets it
            // proceed. The count is read before the unit of work opens, so it is not taken inside
            // that unit of work.
            if (referenciasTipoEventoOcupacao.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarTipoEventoOcupacaoComSubordinados(identidade.Valor));

            // The synchronization session is started only after both checks pass, so a refused
            // removal starts no synchronization.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The removal and the session save share the unit of work's context, so the single
                // Commit commits them together.
                await repositorioTipoEventoOcupacao.Remover(tipoEventoOcupacao, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new TipoEventoOcupacaoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// This returns the bus task directly without awaiting, so any failure from the query
        /// surfaces at the await in Handle.
        /// </summary>
        private Task<SomaReferenciasTipoEventoOcupacao> CalcularReferenciasTipoEventoOcupacao(IdentidadeTipoEventoOcupacao identidade, System.Threading.CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasTipoEventoOcupacao(identidade.Valor), cancellationToken);
        }

    }
}
