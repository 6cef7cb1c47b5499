/*
 * Sets or clears the name of one existing mission and persists the change. Handle restores the
 * aggregate by its composite identity and applies the new name, or removes the name when the
 * request name is null. For a new name it also checks that no mission already uses it. Only a
 * real, non-conflicting change reaches the unit of work, where the mission and a synchronization
 * session built from the request are saved together before NomeMissaoAlterado is returned.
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
    internal sealed class CasoUsoAlterarNomeMissao :
        CommandHandler<AlterarNomeMissao>
    {
        private readonly RepositorioMissao repositorioMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeMissao(RepositorioMissao repositorioMissao, Sincronizador sincronizador, ProvedorComandosSincronizacaoMissao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMissao = repositorioMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeMissao request, CancellationToken cancellationToken)
        {
            IdentidadeContratoOperacional identidadeContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico), new IdentidadeOperacao(request.IdentidadeOperacao));
            IdentidadeTalhao identidadeTalhao = new IdentidadeTalhao(request.IdentidadeTalhao);

            Missao missao = await repositorioMissao.Restaurar(new IdentidadeMissao(identidadeContratoOperacional, identidadeTalhao), cancellationToken).NoSync();
            // A missing mission yields MissaoNaoEncontrada and stops before any name handling.
            if (missao == null)
            {
                return Resultado.Evento(
                    new MissaoNaoEncontrada(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao)
                );
            }


            DomainEventCollection eventos; 
            // The rename is applied to the in-memory aggregate before the uniqueness query. An
            // unchanged name returns early without querying, so NomeExiste is only asked about a
            // name that differs from the mission's current one.
            if (request.NovoNome is not null)
            {
                NomeEntidade novoNome = new NomeEntidade(request.NovoNome);
                eventos = missao.AlterarNome(novoNome);
                if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                    return Resultado.NenhumEvento;

                bool nomeExiste = await repositorioMissao.NomeExiste(novoNome, cancellationToken).NoSync();
                // On a conflict the already-changed aggregate is dropped without saving, so the
                // stored mission keeps its old name.
                if (nomeExiste)
                    return Resultado.Evento(new NomeMissaoJaExiste(novoNome.Valor));
            }
            else
            {
                // A null name means removal, and there is no uniqueness check because no name is
                // being claimed.
                eventos = missao.RemoveNome();
                if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                    return Resultado.NenhumEvento;
            }

            // Mission and session are written through the same unitOfWork.Context and committed
            // once. If either save throws, Commit is not reached.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMissao.Salvar(missao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // After a removal the event carries a null name.
            return Resultado.Evento(
                new NomeMissaoAlterado(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.NovoNome)
            );
        }
    }
}
