/*
 * Renames one expense event. The handler restores the aggregate and asks it to apply the new name.
 * It stops early if the record is missing, if nothing changed, or if another record already uses
 * the name. Otherwise it builds the synchronization commands for the request. It then saves the
 * aggregate and the synchronization data in one unit of work. The caller gets back exactly one
 * event, or none.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;
using static Solribex.Infrastructure.Interface.ThreadingExtensions;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosGasto {
    internal sealed class CasoUsoAlterarNomeEventoGasto
            : CommandHandler<AlterarNomeEventoGasto> {
        private readonly RepositorioEventoGasto      repositorioEventoGasto;
        private readonly Sincronizador                    sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory                unitOfWorkFactory;
        public CasoUsoAlterarNomeEventoGasto( RepositorioEventoGasto repositorioEventoGasto
                                                        , Sincronizador sincronizador
                                                        , ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao
                                                        , UnitOfWorkFactory unitOfWorkFactory ) {
            this.repositorioEventoGasto = repositorioEventoGasto;
            this.sincronizador               = sincronizador;
            this.comandosSincronizacao       = comandosSincronizacao;
            this.unitOfWorkFactory           = unitOfWorkFactory;
        }

        /// <summary>
        /// Each early return happens before any unit of work is created, so the not-found,
        /// no-change and duplicate-name outcomes write nothing.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeEventoGasto request, CancellationToken cancellationToken) {
            var eventoGasto = await repositorioEventoGasto
                                                    .Restaurar( new IdentidadeEventoGasto(request.Identidade), cancellationToken )
                                                    .NoSync();

            if (eventoGasto == null)
                return Resultado.Evento( new EventoGastoNaoEncontrado( request.Identidade ) );

            var nomeEntidade = new NomeEntidade( request.NovoNome );
            // The rename is applied to the in-memory aggregate first. Its events decide whether
            // the rest of the flow runs at all.
            var eventos = eventoGasto.AlterarNome( nomeEntidade );

            // This check comes before the uniqueness query on purpose. Renaming a record to its
            // own current name gives no change and returns no events. It never reports "name
            // already exists" against itself.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The aggregate has already been changed in memory at this point. If the name is
            // taken, it is simply dropped without being saved.
            var teveCadastroSemelhante = await repositorioEventoGasto
                                               .NomeExiste( nomeEntidade, cancellationToken )
                                               .NoSync();
            if (teveCadastroSemelhante)
                return Resultado.Evento( new NomeEventoGastoJaExiste( nomeEntidade.Valor ) );

            // Synchronization is built from the original request before the transaction opens.
            // Only its persistence is tied to the unit of work.
            var sincronizacao = await sincronizador.Inicializar( comandosSincronizacao.CriarComandos( request ), cancellationToken ).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create( cancellationToken )) {
                // Begin must come before both saves so that the aggregate and the synchronization
                // data share one context. Commit is called only after both saves have completed.
                await unitOfWork.Begin().NoSync();
                await repositorioEventoGasto.Salvar( eventoGasto, unitOfWork.Context ).NoSync();
                await sincronizacao.Salvar( unitOfWork.Context ).NoSync();
                unitOfWork.Commit();
            }


            // The reply repeats the identity and name from the request, not the normalized entity
            // value.
            return Resultado.Evento( new NomeEventoGastoAlterado( request.Identidade, request.NovoNome ) );
        }

    }
}
