/*
 * Adds a person as a responsible party to a stored planning and stores the change together with
 * synchronization data. Handle restores the planning, confirms the person exists and asks the
 * aggregate to add the person. It stops early with a not-found event, or with no events when the
 * aggregate reports nothing changed. Only after these checks does it start a synchronization
 * session from commands built from the request. It then writes the aggregate and the session
 * through one unit of work context and commits once.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Planejamentos
{
    internal sealed class CasoUsoAdicionarResponsavelPlanejamento
        : CommandHandler<AdicionarResponsavelPlanejamento>
    {
        private readonly RepositorioPlanejamento repositorioPlanejamento;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelPlanejamento(RepositorioPlanejamento repositorioPlanejamento,
                                               RepositorioPessoa repositorioPessoa,
                                               Sincronizador sincronizador,
                                               ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao,
                                               UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioPlanejamento = repositorioPlanejamento;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The checks run in a fixed order. When both the planning and the person are missing, only
        /// PlanejamentoNaoEncontrado is returned, and the person lookup is never made.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelPlanejamento request, CancellationToken cancellationToken)
        {
            Planejamento planejamento = await repositorioPlanejamento.Restaurar(new IdentidadePlanejamento(request.IdentidadePlanejamento),
                                                                                cancellationToken).NoSync();

            if (planejamento == null)
                return Resultado.Evento(new PlanejamentoNaoEncontrado(request.IdentidadePlanejamento));

            IdentidadePessoa identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);

            // Only the person's existence is queried. The person aggregate is not loaded, and the
            // planning receives just the identity.
            bool pessoaExiste = await repositorioPessoa.Existe(identidadePessoa,
                                                               cancellationToken).NoSync();

            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // This changes the aggregate in memory only. Nothing is written until Salvar below, so
            // any return before that leaves storage as it was.
            DomainEventCollection eventos = planejamento.AdicionarResponsavel(identidadePessoa);

            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler returns an
            // empty result instead of a success event. Neither a synchronization session nor a
            // unit of work is created in that case.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The session is started outside the transaction, but its data is stored only by
            // sincronizacao.Salvar inside the unit of work below.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The aggregate and the synchronization session share unitOfWork.Context, so the
                // single Commit confirms both writes. If either await throws, Commit is skipped
                // and the using block only disposes the unit of work.
                await repositorioPlanejamento.Salvar(planejamento, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }
            // The success event repeats the raw identifiers from the request rather than reading
            // them back from the aggregate.
            return Resultado.Evento(new ResponsavelPlanejamentoAdicionado(request.IdentidadePlanejamento, request.IdentidadePessoa));
        }
    }
}
