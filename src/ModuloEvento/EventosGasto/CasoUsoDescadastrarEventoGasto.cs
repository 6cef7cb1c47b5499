/*
 * Removes an expense event. The handler first restores the aggregate to confirm that it exists,
 * then builds the synchronization commands from the request. It removes the aggregate and saves
 * those commands within one unit of work. The result is either EventoGastoNaoEncontrado or
 * EventoGastoDescadastrado.
 */
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosGasto
{
    internal sealed class CasoUsoDescadastrarEventoGasto : CommandHandler<DescadastrarEventoGasto>
    {
        private readonly Bus bus;
        private readonly RepositorioEventoGasto repositorioEventoGasto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarEventoGasto(
            Bus bus,
            RepositorioEventoGasto repositorioEventoGasto,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioEventoGasto = repositorioEventoGasto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarEventoGasto request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeEventoGasto(request.Identidade);
            // The restored aggregate is used only to check existence and then as the argument to
            // Remover.
            var eventoGasto = await repositorioEventoGasto.Restaurar(identidade, cancellationToken).NoSync();

            // A missing event returns early, before any synchronization commands are built or any
            // unit of work is opened.
            if (eventoGasto == null)
                return Resultado.Evento(new EventoGastoNaoEncontrado(request.Identidade));

            // The synchronization commands are built from the request alone and initialized before
            // the unit of work opens.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // The removal and the synchronization commands share one context. Commit runs only
                // after both succeed, and an exception leaves the unit of work uncommitted when it
                // is disposed.
                await unitOfWork.Begin().NoSync();
                await repositorioEventoGasto.Remover(eventoGasto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event echoes the identity from the request.
            return Resultado.Evento(new EventoGastoDescadastrado(request.Identidade));
        }
    }
}
