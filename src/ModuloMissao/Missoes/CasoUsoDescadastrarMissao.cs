/*
 * Removes a mission once no subordinate records point to it. The mission is found by a composite
 * identity made of its operational contract and its talhao. A bus query then counts its
 * references, and any nonzero total blocks the removal. When removal is allowed, a sync session is
 * created and the mission is removed and the session saved in one unit of work. The final event is
 * filled from the mission that was loaded, so it describes the mission as it stood before removal.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using StatusMissao = Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloMissao.Missoes.Dados.StatusMissao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.Missoes
{
    internal sealed class CasoUsoDescadastrarMissao : CommandHandler<DescadastrarMissao>
    {
        private readonly Bus bus;
        private readonly RepositorioMissao repositorioMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarMissao(Bus bus, RepositorioMissao repositorioMissao, Sincronizador sincronizador, ProvedorComandosSincronizacaoMissao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioMissao = repositorioMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarMissao request, CancellationToken cancellationToken)
        {
            // The contract identity is itself made of two parts, the service order and the
            // operation, and it must be built this way for the lookup to match.
            IdentidadeContratoOperacional identidadeContratoOperacional = new IdentidadeContratoOperacional(
                new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                new IdentidadeOperacao(request.IdentidadeOperacao));

            IdentidadeTalhao identidadeTalhao = new IdentidadeTalhao(request.IdentidadeTalhao);

            // A null result means no mission exists for that contract and talhao pair.
            Missao missao = await repositorioMissao.Restaurar(new IdentidadeMissao(identidadeContratoOperacional, identidadeTalhao), cancellationToken).NoSync();
            if (missao == null)
            {
                return Resultado.Evento(new MissaoNaoEncontrada(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao));
            }

            // References are counted through the bus, not by the mission repository.
            var referenciasMissao = await CalcularReferenciasMissao(missao.Identidade, cancellationToken).NoSync();
            // Any positive total blocks removal. For example, a total of 1 returns
            // NaoPermitidoDescadastrarMissaoComSubordinados and nothing is removed.
            if (referenciasMissao.Total > 0)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarMissaoComSubordinados(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao));
            }

            // The sync session is started only after both checks pass, so refused removals produce
            // no sync commands.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin opens the transaction; the removal and its sync commands share the context
                // and are committed together.
                await unitOfWork.Begin().NoSync();
                await repositorioMissao.Remover(missao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // These fields are read from the in-memory missao after it has been removed from
            // storage. Nome may be null, in which case the event gets a null name.
            return Resultado.Evento(new MissaoDescadastrada(
                request.IdentidadeOrdemServico,
                request.IdentidadeOperacao,
                request.IdentidadeTalhao,
                missao.Nome?.Valor,
                missao.DataInicio,
                missao.DataFim,
                missao.EstaAberta
                    ? StatusMissao.AbertaOuNaoConcluida
                    : StatusMissao.Concluida,
                missao.MapaAplicacao));
        }

        /// <summary>
        /// The query is built from the raw values inside the composite identity, and the task is
        /// returned directly without awaiting.
        /// </summary>
        private Task<SomaReferenciasMissao> CalcularReferenciasMissao(IdentidadeMissao identidade, CancellationToken cancellationToken)
        {
            return bus.Send(
                new ObterSomaReferenciasMissao(
                    identidade.ContratoOperacional.OrdemServico.Valor,
                    identidade.ContratoOperacional.Operacao.Valor,
                    identidade.Talhao.Valor),
                cancellationToken);
        }
    }
}
