/*
 * Adds a person as a responsible of a micro-planning and saves the change. The handler restores
 * the micro-planning, checks that the person exists, and then asks the aggregate to add the
 * person. A missing micro-planning or person is reported as a single not-found event rather than
 * an exception. If the aggregate reports no change, nothing is saved and no event is returned.
 * Otherwise a synchronization session is prepared, and the aggregate and that session are both
 * written through one unit-of-work context before Commit.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Core.Linq;
using Core.Threading;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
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
    internal sealed class CasoUsoAdicionarResponsavelMicroPlanejamento : CommandHandler<AdicionarResponsavelMicroPlanejamento>
    {
        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelMicroPlanejamento(RepositorioMicroPlanejamento repositorioMicroPlanejamento, 
            RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, 
            ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelMicroPlanejamento request, CancellationToken cancellationToken)
        {
            // Restaurar is expected to give null for an unknown identity, which the next check
            // turns into an event.
            MicroPlanejamento microPlanejamento = await repositorioMicroPlanejamento
                .Restaurar(new IdentidadeMicroPlanejamento(request.Identidade), cancellationToken)
                .NoSync();
            // Returning here skips the person lookup, so an unknown micro-planning is reported
            // even when the person is also missing.
            if (microPlanejamento == null)
                return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(request.Identidade));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // Only the person's existence is queried; the person is not loaded, since the
            // aggregate needs nothing but the identity.
            bool pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // The returned collection is used only for the no-change test below; the event sent
            // back to the caller is built separately from the request.
            DomainEventCollection eventos = microPlanejamento.AdicionarResponsavel(identidadePessoa);
            // A no-change result leaves the sync session uncreated and the unit of work unopened,
            // so the store is not touched at all.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The synchronization commands are derived from the request, not from the aggregate,
            // and the session is set up before the unit of work is opened.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Disposal at the end of the using block runs whether or not Commit is reached, so a
            // failure in either save leaves the commit call skipped.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Both saves receive the same Context so the aggregate and the synchronization
                // record belong to the one unit of work.
                await repositorioMicroPlanejamento.Salvar(microPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The success event echoes the two raw identifiers from the request.
            return Resultado.Evento(new ResponsavelMicroPlanejamentoAdicionado(request.Identidade, request.IdentidadePessoa));
        }
    }
}
