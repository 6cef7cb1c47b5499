/*
 * Removes an occupation event. The aggregate is restored by identity, synchronization commands for
 * the removal are prepared, and the removal and synchronization writes are committed together in
 * one unit of work, returning EventoOcupacaoDescadastrado. An identity with no stored aggregate
 * yields EventoOcupacaoNaoEncontrado and no writes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosOcupacao
{
    internal sealed class CasoUsoDescadastrarEventoOcupacao
        : CommandHandler<DescadastrarEventoOcupacao>
    {
        private readonly Bus bus;
        private readonly RepositorioEventoOcupacao repositorioEventoOcupacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarEventoOcupacao(
            Bus bus,
            RepositorioEventoOcupacao repositorioEventoOcupacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioEventoOcupacao = repositorioEventoOcupacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            DescadastrarEventoOcupacao request,
            CancellationToken cancellationToken)
        {
            IdentidadeEventoOcupacao identidade = new IdentidadeEventoOcupacao(request.Identidade);

            // The aggregate is loaded rather than removed by identity alone, because Remover takes
            // the aggregate instance. The load also serves as the existence check.
            EventoOcupacao eventoOcupacao = await repositorioEventoOcupacao.Restaurar(
                identidade,
                cancellationToken).NoSync();

            if (eventoOcupacao == null) return Resultado.Evento(new EventoOcupacaoNaoEncontrado(request.Identidade));

            // Synchronization is initialized only for an event that exists, and before the unit of
            // work opens.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The removal and synchronization writes go through the same unitOfWork.Context.
                // Commit is reached only when both awaits complete without throwing.
                await repositorioEventoOcupacao.Remover(eventoOcupacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The outcome echoes the requested identity. Unlike the change handlers, there is no
            // no-op check, so every event that is found is removed.
            return Resultado.Evento(new EventoOcupacaoDescadastrado(request.Identidade));
        }
    }
}
