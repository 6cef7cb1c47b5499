/*
 * Handles the command that unregisters an alarm event. It restores the aggregate by identity and
 * returns a not-found event if it is absent. Otherwise it removes the aggregate and saves a
 * synchronization session in one unit of work. No domain method is called and there is no
 * no-change check, so a found alarm event is always removed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosAlarme
{
    internal sealed class CasoUsoDescadastrarEventoAlarme
        : CommandHandler<DescadastrarEventoAlarme>
    {
        private readonly Bus bus;
        private readonly RepositorioEventoAlarme repositorioEventoAlarme;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoAlarme comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarEventoAlarme(
            Bus bus,
            RepositorioEventoAlarme repositorioEventoAlarme,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoAlarme comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.bus = bus;
            this.repositorioEventoAlarme = repositorioEventoAlarme;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarEventoAlarme request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeEventoAlarme(request.Identidade);
            EventoAlarme eventoAlarme = await repositorioEventoAlarme.Restaurar(identidade, cancellationToken).NoSync();

            // The not-found path returns before any synchronization session is created.
            if (eventoAlarme == null)
                return Resultado.Evento(new EventoAlarmeNaoEncontrado(request.Identidade));

            // The session is created from the request before the unit of work opens, while the
            // aggregate is still stored.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken
            ).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Remover takes the place of the Salvar used by the change handlers; the removal
                // and the session write share one context and one Commit.
                await repositorioEventoAlarme.Remover(eventoAlarme, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new EventoAlarmeDescadastrado(request.Identidade));
        }
    }
}
