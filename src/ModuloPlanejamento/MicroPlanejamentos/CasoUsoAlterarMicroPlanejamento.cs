/*
 * Two command handlers for micro-planning changes. CasoUsoAlterarMicroPlanejamento splits a
 * combined change into a name command and a short-name command and sends them through the bus one
 * after the other. It joins the events from both into one list. Neither result stops the other: a
 * not-found or rejection from the first command still lets the second run.
 * CasoUsoAlterarNomeCurtoMicroPlanejamento restores the aggregate and applies the short name. It
 * rejects a short name already in use, then saves the aggregate together with a synchronization
 * session in one unit of work.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Linq;
using Core.Threading;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion.Atributos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.MicroPlanejamentos
{
    internal sealed class CasoUsoAlterarMicroPlanejamento : CommandHandler<AlterarMicroPlanejamento>
    {
        private readonly Bus bus;

        public CasoUsoAlterarMicroPlanejamento(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarMicroPlanejamento request, CancellationToken cancellationToken)
        {
            // Events are kept in send order: name events first, then short-name events.
            var eventos = new List<EventMessage>();

            // Each send is awaited before the next starts, so the two commands never run
            // concurrently against the same micro-planning.
            eventos.AddRange(await bus.Send(new AlterarNomeMicroPlanejamento(request.Identidade, request.NovoNome), cancellationToken).NoSync());

            eventos.AddRange(await bus.Send(new AlterarNomeCurtoMicroPlanejamento(request.Identidade, request.NovoNomeCurto), cancellationToken).NoSync());

            // If both handlers return no events, the caller gets an empty list rather than null.
            return eventos;
        }
    }

    internal sealed class CasoUsoAlterarNomeCurtoMicroPlanejamento : CommandHandler<Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.AlterarNomeCurtoMicroPlanejamento>
    {
        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeCurtoMicroPlanejamento(RepositorioMicroPlanejamento repositorioMicroPlanejamento, Sincronizador sincronizador, ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.AlterarNomeCurtoMicroPlanejamento request, CancellationToken cancellationToken)
        {
            MicroPlanejamento microPlanejamento = await repositorioMicroPlanejamento.Restaurar(new IdentidadeMicroPlanejamento(request.Identidade), cancellationToken).NoSync();
            if (microPlanejamento == null)
                return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(request.Identidade));

            // The null test further down allows Create to yield null; in that case the uniqueness
            // query is skipped.
            NomeCurtoEntidade nomeCurtoEntidade = NomeCurtoEntidade.Create(request.NovoNomeCurto);
            // The change is applied to the in-memory aggregate before uniqueness is checked. If
            // the name turns out to be taken, the modified aggregate is simply dropped without
            // being saved.
            DomainEventCollection eventos = microPlanejamento.AlterarNomeCurto(nomeCurtoEntidade);
            // Because this test comes before NomeCurtoExiste, a no-change result never reaches the
            // uniqueness query and returns no events.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // NomeCurtoExiste is not scoped to this micro-planning's identity in the call.
            // Reaching it therefore depends on the aggregate having reported a real change.
            if (nomeCurtoEntidade != null && await repositorioMicroPlanejamento.NomeCurtoExiste(nomeCurtoEntidade, cancellationToken).NoSync())
                return Resultado.Evento(new NomeCurtoMicroPlanejamentoJaExiste(nomeCurtoEntidade.Valor));

            // The session is created only after every rejection path, so a refused change leaves
            // no synchronization state behind.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Aggregate and synchronization session share unitOfWork.Context and are committed
                // together by the Commit call that follows.
                await repositorioMicroPlanejamento.Salvar(microPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the short name exactly as received in the request, not the value
            // held by NomeCurtoEntidade.
            return Resultado.Evento(new NomeCurtoMicroPlanejamentoAlterado(request.Identidade, request.NovoNomeCurto));
        }
    }
}
