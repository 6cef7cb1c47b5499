/*
 * Renames a product-application section. It restores the aggregate, applies the new name, and
 * returns no events when the aggregate reports no change. A name already used by a section yields
 * a conflict event. Otherwise a synchronization session built from the request is saved with the
 * aggregate in one unit of work, and the returned event echoes the requested name.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao
{
    internal sealed class CasoUsoAlterarNomeSecaoProdutoAplicacao : CommandHandler<AlterarNomeSecaoProdutoAplicacao>
    {
        private readonly RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeSecaoProdutoAplicacao(RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao,
                                                      Sincronizador sincronizador,
                                                      ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao,
                                                      UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSecaoProdutoAplicacao = repositorioSecaoProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            SecaoProdutoAplicacao secaoProdutoAplicacao = await repositorioSecaoProdutoAplicacao.Restaurar(new IdentidadeSecaoProdutoAplicacao(request.Identidade), cancellationToken).NoSync();

            // A missing section ends the command here with a not-found event. Nothing has been
            // changed or queried beyond the restore.
            if (secaoProdutoAplicacao == null) return Resultado.Evento(new SecaoProdutoAplicacaoNaoEncontrada(request.Identidade));

            // The raw request string is wrapped once, and this same NomeEntidade is used for the
            // rename, the uniqueness query and the conflict event.
            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);

            DomainEventCollection eventos = secaoProdutoAplicacao.AlterarNome(nomeEntidade);

            // This check runs before the uniqueness query. A request that the aggregate treats as
            // unchanged therefore never reaches NomeExiste and returns no events instead of a
            // conflict.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // On a conflict, the method returns before any unit of work is created, so the rename
            // already applied to the restored aggregate is not persisted.
            if (await repositorioSecaoProdutoAplicacao.NomeExiste(nomeEntidade, cancellationToken).NoSync()) return Resultado.Evento(new NomeSecaoProdutoAplicacaoJaExiste(nomeEntidade.Valor));

            // The session is initialized from the request only after both early exits have been
            // passed, so rejected renames never start synchronization.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The aggregate and the session are saved in the same context and committed together.
            // If a save throws, Commit is skipped, and the unit of work is still disposed.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioSecaoProdutoAplicacao.Salvar(secaoProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries request.NovoNome as received, not the value taken from
            // nomeEntidade.
            return Resultado.Evento(new NomeSecaoProdutoAplicacaoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
