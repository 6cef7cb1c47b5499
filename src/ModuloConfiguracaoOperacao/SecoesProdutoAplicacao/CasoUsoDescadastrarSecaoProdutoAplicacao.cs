/*
 * Removes a product-application section. It restores the aggregate by identity and returns a
 * not-found event when none exists. Otherwise it starts a synchronization session from the
 * request, removes the aggregate and saves the session through one unit of work. It then returns
 * an event describing the removed section, whose fields come from the instance restored before
 * removal.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao;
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
    internal sealed class CasoUsoDescadastrarSecaoProdutoAplicacao : CommandHandler<DescadastrarSecaoProdutoAplicacao>
    {
        private readonly Bus bus;
        private readonly RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarSecaoProdutoAplicacao(Bus bus, RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioSecaoProdutoAplicacao = repositorioSecaoProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            // The identity is built once and reused for the restore. The events further down still
            // use the raw request.Identidade value.
            IdentidadeSecaoProdutoAplicacao identidade = new IdentidadeSecaoProdutoAplicacao(request.Identidade);

            SecaoProdutoAplicacao secaoProdutoAplicacao = await repositorioSecaoProdutoAplicacao.Restaurar(identidade, cancellationToken).NoSync();

            // When nothing matches, the command stops with a not-found event, and no
            // synchronization session or unit of work is created.
            if (secaoProdutoAplicacao == null) return Resultado.Evento(new SecaoProdutoAplicacaoNaoEncontrada(request.Identidade));

            // The session's commands are built from the request and initialized before the unit of
            // work begins, so only persistence happens inside the transaction.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The removal and the session save share unitOfWork.Context, so one Commit applies
            // both. A failure in either skips Commit, and the using block still disposes the unit
            // of work.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioSecaoProdutoAplicacao.Remover(secaoProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The identity comes from the request. The product application, name, offsets and
            // width are taken from the aggregate restored before removal, and Largura.Value
            // unwraps the Metre.
            return Resultado.Evento(new SecaoProdutoAplicacaoDescadastrada(request.Identidade,
                                                                           secaoProdutoAplicacao.ProdutoAplicacao.Valor,
                                                                           secaoProdutoAplicacao.Nome.Valor,
                                                                           secaoProdutoAplicacao.DeslocamentoX,
                                                                           secaoProdutoAplicacao.DeslocamentoY,
                                                                           secaoProdutoAplicacao.Largura.Value));
        }
    }
}
