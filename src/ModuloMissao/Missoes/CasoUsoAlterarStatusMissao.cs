/*
 * Opens or closes one existing mission according to the requested status and persists the change.
 * Handle restores the aggregate by its composite identity and maps the requested status to Abrir
 * or Fechar. It stops with no events when the aggregate reports that nothing changed. Otherwise it
 * builds the synchronization commands from both the request and the updated mission, then saves
 * the mission and the session together in one unit of work before returning StatusMissaoAlterado.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloMissao.Missoes.Dados;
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
    internal sealed class CasoUsoAlterarStatusMissao :
        CommandHandler<AlterarStatusMissao>
    {
        private readonly RepositorioMissao repositorioMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarStatusMissao(RepositorioMissao repositorioMissao, Sincronizador sincronizador, ProvedorComandosSincronizacaoMissao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMissao = repositorioMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarStatusMissao request, CancellationToken cancellationToken)
        {
            IdentidadeContratoOperacional identidadeContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico), new IdentidadeOperacao(request.IdentidadeOperacao));
            IdentidadeTalhao identidadeTalhao = new IdentidadeTalhao(request.IdentidadeTalhao);

            Missao missao = await repositorioMissao.Restaurar(new IdentidadeMissao(identidadeContratoOperacional, identidadeTalhao), cancellationToken).NoSync();
            // A missing mission yields MissaoNaoEncontrada before the status is even inspected.
            if (missao == null)
            {
                return Resultado.Evento(
                    new MissaoNaoEncontrada(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao)
                );
            }

            // Only Aberta and Fechada are accepted. Any other value throws
            // InvalidEnumArgumentException carrying its integer value, after the mission was
            // loaded but before anything is saved. For example, (StatusMissao)7 throws with value
            // 7.
            DomainEventCollection eventos =
                request.NovoStatus switch
                {
                    StatusMissao.Fechada => missao.Fechar(),
                    StatusMissao.Aberta => missao.Abrir(),
                    _ => throw new InvalidEnumArgumentException(nameof(request.NovoStatus), (int)request.NovoStatus, typeof(StatusMissao))
                };

            // When the aggregate reports NenhumaAlteracaoFoiRealizada, no session is created and
            // nothing is written.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Unlike the other mission handlers here, CriarComandos also receives the aggregate,
            // which at this point already holds the new status.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, missao), cancellationToken).NoSync();
            // Both saves use unitOfWork.Context and a single Commit follows them. If either save
            // throws, Commit is not reached.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMissao.Salvar(missao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(
                new StatusMissaoAlterado(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.NovoStatus)
            );
        }
    }
}
