/*
 * Handles the command that changes or removes an alarm event's default value. It restores the
 * alarm event, turns the optional new value into a ValorPadrao or null, and lets the aggregate
 * decide whether anything changed. Only on a real change is a synchronization session built from
 * the request. The aggregate and that session are then saved in one unit of work and committed
 * together. A missing alarm event yields a not-found event, and no change yields no event at all.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosAlarme
{
    internal sealed class CasoUsoAlterarValorPadraoEventoAlarme
        : CommandHandler<AlterarValorPadraoEventoAlarme>
    {
        private readonly RepositorioEventoAlarme repositorioEventoAlarme;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoAlarme comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarValorPadraoEventoAlarme(
            RepositorioEventoAlarme repositorioEventoAlarme,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoAlarme comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioEventoAlarme = repositorioEventoAlarme;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarValorPadraoEventoAlarme request, CancellationToken cancellationToken)
        {
            EventoAlarme eventoAlarme = await repositorioEventoAlarme.Restaurar(
                new IdentidadeEventoAlarme(request.Identidade),
                cancellationToken
            ).NoSync();

            // A null restore ends the command with a not-found event before any value conversion.
            if (eventoAlarme == null)
                return Resultado.Evento(new EventoAlarmeNaoEncontrado(request.Identidade));

            // A request without NovoValorPadrao leaves valorPadrao null, and that null is passed
            // on to AlterarValorPadrao; a value of 5, for example, becomes new ValorPadrao(5).
            ValorPadrao valorPadrao = null;

            if(request.NovoValorPadrao.HasValue)
                valorPadrao = new ValorPadrao(request.NovoValorPadrao.Value);

            DomainEventCollection eventos =
                eventoAlarme.AlterarValorPadrao(valorPadrao);

            // When the aggregate reports NenhumaAlteracaoFoiRealizada, nothing is synchronized or
            // saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken
            ).NoSync();

            // The aggregate and the session use the same unitOfWork.Context, so either both reach
            // Commit or Commit is skipped when one Salvar throws.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioEventoAlarme.Salvar(eventoAlarme, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }



            // NovoValorPadrao is forwarded as a nullable, so the event carries null when the
            // request had no value.
            return Resultado.Evento(
                new ValorPadraoEventoAlarmeAlterado(
                    request.Identidade,
                    request.NovoValorPadrao
                )
            );
        }
    }
}
