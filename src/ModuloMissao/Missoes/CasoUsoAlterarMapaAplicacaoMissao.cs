/*
 * Changes or clears the application map of one existing mission and persists the result. Handle
 * rebuilds the mission identity from the three request ids, restores the aggregate, and either
 * sets the new map or removes it when the request carries null. When the aggregate reports no
 * change, nothing is persisted. Otherwise a synchronization session is prepared from the request
 * and saved with the mission in one unit of work, and then the change event is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.Missoes
{
    internal sealed class CasoUsoAlterarMapaAplicacaoMissao :
        CommandHandler<AlterarMapaAplicacaoMissao>
    {
        private readonly RepositorioMissao repositorioMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarMapaAplicacaoMissao(RepositorioMissao repositorioMissao, Sincronizador sincronizador, ProvedorComandosSincronizacaoMissao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMissao = repositorioMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarMapaAplicacaoMissao request, CancellationToken cancellationToken)
        {
            // The mission key combines the operational contract (service order plus operation)
            // with the plot id. The same three raw ids are echoed back in every event this method
            // returns.
            IdentidadeContratoOperacional identidadeContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico), new IdentidadeOperacao(request.IdentidadeOperacao));
            IdentidadeTalhao identidadeTalhao = new IdentidadeTalhao(request.IdentidadeTalhao);

            Missao missao = await repositorioMissao.Restaurar(new IdentidadeMissao(identidadeContratoOperacional, identidadeTalhao), cancellationToken).NoSync();
            // A missing mission is reported as a MissaoNaoEncontrada event rather than an
            // exception, and no further step runs.
            if (missao == null)
            {
                return Resultado.Evento(
                    new MissaoNaoEncontrada(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao)
                );
            }

            DomainEventCollection eventos = request.NovoMapaAplicacao is not null
                ? missao.AlterarMapaAplicacao(request.NovoMapaAplicacao)
                : missao.RemoveMapaAplicacao();

            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the session is never
            // initialized and nothing is written, so the result is empty.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The session is built before the unit of work opens. Both saves share
            // unitOfWork.Context and Commit runs only after both finish, so an exception from
            // either save skips the commit.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMissao.Salvar(missao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // When the map was removed, NovoMapaAplicacao is null and the event carries that null.
            return Resultado.Evento(
                new MapaAplicacaoMissaoAlterado(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.NovoMapaAplicacao)
            );
        }
    }
}
