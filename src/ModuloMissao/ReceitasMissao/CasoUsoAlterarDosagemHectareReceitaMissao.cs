/*
 * Changes the per-hectare dosage on a recipe-mission aggregate. The handler builds the aggregate's
 * composite identity from four request values, restores the aggregate and asks it to apply the new
 * dosage. It persists the aggregate only when the aggregate reports a real change, and it writes
 * synchronization records alongside it. The Sincronizador is initialized outside the transaction,
 * using commands that the provider builds from the request, and is then saved in the same
 * unit-of-work context as the aggregate, so a single Commit writes both. Each outcome is expressed
 * as returned events: not found, no events, or the changed event.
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
    internal sealed class CasoUsoAlterarDosagemHectareReceitaMissao
        : CommandHandler<AlterarDosagemHectareReceitaMissao>
    {
        private readonly RepositorioReceitaMissao repositorioReceitaMissao;
        private readonly Sincronizador sincronizador;
        /// <summary>
        /// Turns the incoming request into synchronization commands, which are handed to the
        /// sincronizador before any write takes place.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarDosagemHectareReceitaMissao(RepositorioReceitaMissao repositorioReceitaMissao,
                                                         Sincronizador sincronizador,
                                                         ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao,
                                                          UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceitaMissao = repositorioReceitaMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarDosagemHectareReceitaMissao request, CancellationToken cancellationToken)
        {
            // The key nests all four request ids: the recipe id, plus a mission identity made of
            // an operational contract (service order and operation) and a plot id.
            var receitaMissao = await repositorioReceitaMissao.Restaurar(identidade: new IdentidadeReceitaMissao(identidadeReceita: new IdentidadeReceita(request.IdentidadeReceita),
                                                                                                                 identidadeMissao: new IdentidadeMissao(identidadeContrato: new IdentidadeContratoOperacional(identidadeOrdemServico: new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                                                                                                                                                                                              identidadeOperacao: new IdentidadeOperacao(request.IdentidadeOperacao)),
                                                                                                                                        identidadeTalhao: new IdentidadeTalhao(request.IdentidadeTalhao))), cancellationToken).NoSync();

            // A null restore is answered with ReceitaMissaoNaoEncontrada, which echoes the four
            // raw ids. Nothing is synchronized or written in that case.
            if (receitaMissao is null)
                return Resultado.Evento(new ReceitaMissaoNaoEncontrada(request.IdentidadeReceita,
                                                                       request.IdentidadeOrdemServico,
                                                                       request.IdentidadeOperacao,
                                                                       request.IdentidadeTalhao));

            // NovaDosagem is nullable. A present value v becomes new Dosagem(v), and an absent
            // value reaches the aggregate as null.
            Dosagem dosagem = request.NovaDosagem.HasValue ? new Dosagem(request.NovaDosagem.Value) : null;

            // Only the no-change marker is read from these events. The success event returned at
            // the end is built from the request, not taken from this list.
            var eventos = receitaMissao.AlterarDosagem(dosagem);

            // Stopping here means no synchronization is initialized, no unit of work is created
            // and the caller receives no events.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // This call is awaited before the unit of work is created, so it runs outside the
            // transaction. Only its later Salvar takes part in it.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must precede both saves, because they use unitOfWork.Context.
                await unitOfWork.Begin().NoSync();

                await repositorioReceitaMissao.Salvar(receitaMissao, unitOfWork.Context).NoSync();

                // This call shares the context with the aggregate save, so Commit writes the
                // dosage change and its synchronization records together. An exception from either
                // Salvar skips Commit.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event reports the requested value, including a null NovaDosagem, rather than
            // reading the value back from the aggregate.
            return Resultado.Evento(new DosagemHectareReceitaMissaoAlterado(identidadeReceita: request.IdentidadeReceita,
                                                                            identidadeOrdemServico: request.IdentidadeOrdemServico,
                                                                            identidadeOperacao: request.IdentidadeOperacao,
                                                                            identidadeTalhao: request.IdentidadeTalhao,
                                                                            novaDosagem: request.NovaDosagem));
        }
    }
}
