/*
 * Changes the unit of measure of one expense event. The flow is restore, apply the change in the
 * domain, skip when nothing changed, prepare the synchronization commands, and persist the
 * aggregate and the synchronization data together in one unit of work. Unlike the rename, there is
 * no uniqueness check. A missing record returns a not-found event, and an unchanged unit returns
 * no events.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;
using static Solribex.Infrastructure.Interface.ThreadingExtensions;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosGasto {
    internal sealed class CasoUsoAlterarUnidadeMedidaEventoGasto
            : CommandHandler<AlterarUnidadeMedidaEventoGasto> {
        private readonly RepositorioEventoGasto      repositorioEventoGasto;
        private readonly Sincronizador                    sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory                unitOfWorkFactory;
        public CasoUsoAlterarUnidadeMedidaEventoGasto( RepositorioEventoGasto repositorioEventoGasto
                                                        , Sincronizador sincronizador
                                                        , ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao
                                                        , UnitOfWorkFactory unitOfWorkFactory ) {
            this.repositorioEventoGasto = repositorioEventoGasto;
            this.sincronizador               = sincronizador;
            this.comandosSincronizacao       = comandosSincronizacao;
            this.unitOfWorkFactory           = unitOfWorkFactory;
        }

        /// <summary>
        /// Both early returns happen before the transaction is created, so neither of those paths
        /// writes anything.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarUnidadeMedidaEventoGasto request, CancellationToken cancellationToken) {
            var eventoGasto = await repositorioEventoGasto
                                                    .Restaurar( new IdentidadeEventoGasto(request.Identidade), cancellationToken )
                                                    .NoSync();

            if (eventoGasto == null)
                return Resultado.Evento( new EventoGastoNaoEncontrado( request.Identidade ) );

            // The request value is converted to the domain enum by its member name, through
            // ToString and Enum.Parse. For example, a request member named X becomes
            // UnidadeMedida.X. If a name has no matching domain member, Enum.Parse throws an
            // ArgumentException before the aggregate is touched.
            var eventos = eventoGasto.AlterarUnidadeMedida( (UnidadeMedida) Enum.Parse(typeof(UnidadeMedida), request.NovoUnidadeMedida.ToString()));

            // An unchanged unit ends the flow here, so synchronization is never initialized for a
            // no-op request.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The synchronization commands come from the raw request and are prepared outside the
            // transaction. Only saving them is part of the unit of work below.
            var sincronizacao = await sincronizador.Inicializar( comandosSincronizacao.CriarComandos( request ), cancellationToken ).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create( cancellationToken )) {
                // The aggregate and the synchronization data are saved into the same context
                // between Begin and Commit. An exception in either save skips the Commit.
                await unitOfWork.Begin().NoSync();
                await repositorioEventoGasto.Salvar( eventoGasto, unitOfWork.Context ).NoSync();
                await sincronizacao.Salvar( unitOfWork.Context ).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the request's own unit value, not the parsed domain enum.
            return Resultado.Evento( new UnidadeMedidaEventoGastoAlterada( request.Identidade, request.NovoUnidadeMedida ) );
        }
    }
}
