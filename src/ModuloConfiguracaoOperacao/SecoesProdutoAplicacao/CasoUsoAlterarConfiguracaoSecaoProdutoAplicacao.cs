/*
 * Applies a new width and X/Y offset to a product-application section. The aggregate is restored
 * by identity, and both changes are applied to it. The handler returns nothing when each change
 * reports no alteration. In all other cases a synchronization session is built from the request
 * and saved alongside the aggregate in a single unit of work. The outcome is an event that repeats
 * the requested width and offsets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using Solribex.Mathematics.Model.Dimensions.Length;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao
{
    internal sealed class CasoUsoAlterarConfiguracaoSecaoProdutoAplicacao : CommandHandler<AlterarConfiguracaoSecaoProdutoAplicacao>
    {
        private readonly RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarConfiguracaoSecaoProdutoAplicacao(RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao,
                                                               Sincronizador sincronizador,
                                                               ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao,
                                                               UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSecaoProdutoAplicacao = repositorioSecaoProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarConfiguracaoSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            // When no section has this identity, Restaurar gives null. The next line converts that
            // into a not-found event before any synchronization or persistence work starts.
            SecaoProdutoAplicacao secaoProdutoAplicacao = await repositorioSecaoProdutoAplicacao.Restaurar(new IdentidadeSecaoProdutoAplicacao(request.Identidade), cancellationToken).NoSync();

            if (secaoProdutoAplicacao == null) return Resultado.Evento(new SecaoProdutoAplicacaoNaoEncontrada(request.Identidade));

            // The width is wrapped in Metre before it reaches the aggregate. Both the width and
            // the offset changes are applied before the handler decides whether anything happened.
            DomainEventCollection eventos =
                secaoProdutoAplicacao.AlterarLargura(new Metre(request.NovaLargura));
            DomainEventCollection deslocamento = secaoProdutoAplicacao.AlterarDeslocamentoSecao(request.NovoDeslocamentoX,
                                                                              request.NovoDeslocamentoY);

            // Both event collections must contain NenhumaAlteracaoFoiRealizada for the empty
            // result. If only one of the two changes was a no-op, the other still counts, and the
            // section is saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>() && deslocamento.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The session's commands are derived from the request and prepared before the unit of
            // work begins, so the unit of work only persists what is already built.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The repository save and the session save share unitOfWork.Context, so one Commit
            // covers both. An exception in either save skips Commit, while the using statement
            // still disposes the unit of work.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioSecaoProdutoAplicacao.Salvar(secaoProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event is filled from the request fields, not from the aggregate after the
            // change.
            return Resultado.Evento(new ConfiguracaoSecaoProdutoAplicacaoAlterado(request.Identidade,
                                                                                           request.NovaLargura,
                                                                                           request.NovoDeslocamentoX,
                                                                                           request.NovoDeslocamentoY));
        }
    }
}
