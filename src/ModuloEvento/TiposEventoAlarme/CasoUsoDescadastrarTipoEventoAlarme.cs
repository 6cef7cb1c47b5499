/*
 * Removes an alarm event type only when it exists and nothing refers to it, with the reference
 * count obtained by sending a query over the bus. Only after both checks pass are synchronization
 * commands prepared and the aggregate removed, together with the sync session, in one unit of
 * work. Each refusal comes back as a single event instead of an exception.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoAlarme;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoAlarme
{
    internal sealed class CasoUsoDescadastrarTipoEventoAlarme : CommandHandler<DescadastrarTipoEventoAlarme>
    {
        private readonly Bus bus;
        private readonly RepositorioTipoEventoAlarme repositorioTipoEventoAlarme;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoAlarme comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTipoEventoAlarme(Bus bus,
                                                   RepositorioTipoEventoAlarme repositorioTipoEventoAlarme,
                                                   Sincronizador sincronizador,
                                                   ProvedorComandosSincronizacaoTipoEventoAlarme comandosSincronizacao,
                                                   UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioTipoEventoAlarme = repositorioTipoEventoAlarme;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoEventoAlarme request,
                                                            CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeTipoEventoAlarme(request.Identidade);

            // The restored aggregate is kept because Remover later takes the aggregate itself, not
            // just the identity.
            var tipoEventoAlarme = await repositorioTipoEventoAlarme.Restaurar(identidade, cancellationToken).NoSync();

            if (tipoEventoAlarme == null)
                return Resultado.Evento(new Eventos.TipoEventoAlarmeNaoEncontrado(request.Identidade));

            var referenciasTipoEventoAlarme = await CalcularReferenciasTipoEventoAlarme(identidade, cancellationToken).NoSync();

            // Only a positive total blocks removal. A total of 3 returns the subordinates event
            // with the identity value, while a total of 0 lets removal proceed.
            if (referenciasTipoEventoAlarme.Total > 0)
                return Resultado.Evento(new Eventos.NaoPermitidoDescadastrarTipoEventoAlarmeComSubordinados(identidade.Valor));

            // Synchronization is prepared only once removal is allowed, so refused requests create
            // no session.
            var sessao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),
                                                    cancellationToken).NoSync();

            // The aggregate is removed and then the session is saved with the same context. Commit
            // is reached only if both calls complete without throwing.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTipoEventoAlarme.Remover(tipoEventoAlarme, unitOfWork.Context).NoSync();
                await sessao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Success is reported with the identity exactly as given in the request.
            return Resultado.Evento(new Eventos.TipoEventoAlarmeDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Returns the bus task without awaiting it, leaving Handle to await it and read the Total
        /// of the reference sum.
        /// </summary>
        private Task<SomaReferenciasTipoEventoAlarme> CalcularReferenciasTipoEventoAlarme(IdentidadeTipoEventoAlarme identidade,
                                                                                          CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasTipoEventoAlarme(identidade.Valor), cancellationToken);
        }
    }
}
