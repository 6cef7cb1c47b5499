/*
 * Sets or clears the controller number on a recipe-mission aggregate, following a restore, change,
 * persist sequence. The aggregate is located by a nested identity made of recipe, service order,
 * operation and plot ids. If the aggregate is missing, the handler answers with a not-found event.
 * If the aggregate's own events say nothing changed, the handler returns no events and writes
 * nothing. Otherwise, synchronization commands derived from the request are initialized first. The
 * aggregate save and the synchronization save then share one unit-of-work context, and both are
 * committed by a single Commit.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.ReceitasMissao
{
    internal sealed class CasoUsoAlterarNumeroControladorReceitaMissao
        : CommandHandler<AlterarNumeroControladorReceitaMissao>
    {
        private readonly RepositorioReceitaMissao repositorioReceitaMissao;
        private readonly Sincronizador sincronizador;
        /// <summary>
        /// Produces the synchronization commands for this request; they are consumed by
        /// sincronizador.Inicializar.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNumeroControladorReceitaMissao(RepositorioReceitaMissao repositorioReceitaMissao,
                                                            Sincronizador sincronizador,
                                                            ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao,
                                                          UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceitaMissao = repositorioReceitaMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNumeroControladorReceitaMissao request, CancellationToken cancellationToken)
        {
            // The recipe id and a mission identity, itself built from the operational contract
            // (service order plus operation) and the plot id, together form the lookup key.
            var receitaMissao = await repositorioReceitaMissao.Restaurar(identidade: new IdentidadeReceitaMissao(identidadeReceita: new IdentidadeReceita(request.IdentidadeReceita),
                                                                                                                 identidadeMissao: new IdentidadeMissao(identidadeContrato: new IdentidadeContratoOperacional(identidadeOrdemServico: new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                                                                                                                                                                                              identidadeOperacao: new IdentidadeOperacao(request.IdentidadeOperacao)),
                                                                                                                                        identidadeTalhao: new IdentidadeTalhao(request.IdentidadeTalhao))), cancellationToken).NoSync();

            // A null aggregate ends the command before any value object is built or
            // synchronization is started.
            if (receitaMissao is null)
            {
                return Resultado.Evento(new ReceitaMissaoNaoEncontrada(request.IdentidadeReceita,
                                                                       request.IdentidadeOrdemServico,
                                                                       request.IdentidadeOperacao,
                                                                       request.IdentidadeTalhao));
            }

            // The nullable request value is wrapped only when present, so n becomes new
            // NumeroControladorConfiguracao(n). Otherwise null is handed to the aggregate as the
            // new controller number.
            NumeroControladorConfiguracao atuadorReceita = request.NovoNumeroControlador.HasValue ? new NumeroControladorConfiguracao(request.NovoNumeroControlador.Value) : null;

            // The aggregate decides whether the value differs. The handler only inspects the
            // returned events for the no-change marker.
            var eventos = receitaMissao.AlterarNumeroControlador(atuadorReceita);

            // An unchanged controller number yields Resultado.NenhumEvento, so synchronization and
            // persistence are both skipped.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Initialization is awaited before the transaction opens. Its Salvar below is what
            // joins the unit of work.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Both saves depend on the context that Begin prepares, so Begin has to come
                // first.
                await unitOfWork.Begin().NoSync();

                await repositorioReceitaMissao.Salvar(receitaMissao, unitOfWork.Context).NoSync();

                // The synchronization records go through the same context as the aggregate, so
                // they are committed together. If either save throws, the Commit line is never
                // reached.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }
            // The event echoes the request's ids and its possibly null NovoNumeroControlador.
            // Nothing is read back from the aggregate.
            return Resultado.Evento(new NumeroControladorReceitaMissaoAlterado(identidadeReceita: request.IdentidadeReceita,
                                                                           identidadeOrdemServico: request.IdentidadeOrdemServico,
                                                                           identidadeOperacao: request.IdentidadeOperacao,
                                                                           identidadeTalhao: request.IdentidadeTalhao,
                                                                           novoNumeroControlador: request.NovoNumeroControlador));
        }
    }
}
