/*
 * Renames a stored planning, rejecting names that already exist, and stores the change together
 * with synchronization data. Handle restores the planning, applies the new name to it and returns
 * early when the planning is missing, when the aggregate reports no change, or when the name is
 * taken. In every other case it starts a synchronization session and saves the planning and the
 * session in one unit of work before returning NomePlanejamentoAlterado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Planejamentos
{
    internal sealed class CasoUsoAlterarNomePlanejamento
        : CommandHandler<AlterarNomePlanejamento>
    {
        private readonly RepositorioPlanejamento repositorioPlanejamento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomePlanejamento(RepositorioPlanejamento repositorioPlanejamento,
                                              Sincronizador sincronizador,
                                              ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao,
                                              UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioPlanejamento = repositorioPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomePlanejamento request, CancellationToken cancellationToken)
        {
            // A missing planning ends the flow before the new name is even wrapped in
            // NomeEntidade.
            Planejamento planejamento = await repositorioPlanejamento.Restaurar(new IdentidadePlanejamento(request.Identidade),
                                                                                cancellationToken).NoSync();

            if (planejamento == null)
                return Resultado.Evento(new PlanejamentoNaoEncontrado(request.Identidade));

            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);

            // The rename is applied in memory before uniqueness is checked. This lets the
            // aggregate decide first whether anything actually changes.
            DomainEventCollection eventos = planejamento.AlterarNome(nomeEntidade);

            // Because this test comes before NomeExiste, a rename that the aggregate treats as no
            // change returns no events and never queries the repository.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // By now the planning already carries the new name. Returning NomePlanejamentoJaExiste
            // skips Salvar, so that in-memory change is simply dropped.
            if (await repositorioPlanejamento.NomeExiste(nomeEntidade, cancellationToken).NoSync())
                return Resultado.Evento(new NomePlanejamentoJaExiste(nomeEntidade.Valor));

            // Synchronization commands are built from the same request, so they describe the
            // rename that is about to be saved.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The planning and the session are written through the same context and confirmed
                // by the one Commit below.
                await repositorioPlanejamento.Salvar(planejamento, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }
            return Resultado.Evento(new NomePlanejamentoAlterado(request.Identidade,
                                                      request.NovoNome));
        }
    }
}
