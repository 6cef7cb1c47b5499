/*
 * Registers a new product-application section under an existing product application. The public
 * Handle packs the request into an Atributos value, rejects a name that is already taken, and
 * rejects an unknown product application. Only after those checks does it ask the repository for a
 * fresh identity. The private Handle builds the aggregate, starts a synchronization session from
 * the request, and adds both through one unit of work, returning an event read from the new
 * aggregate.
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
    internal sealed class CasoUsoCadastrarSecaoProdutoAplicacao : CommandHandler<CadastrarSecaoProdutoAplicacao>
    {
        private readonly RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao;
        private readonly RepositorioProdutoAplicacao repositorioProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarSecaoProdutoAplicacao(RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao,
                                                     Sincronizador sincronizador,
                                                     ProvedorComandosSincronizacaoSecaoProdutoAplicacao comandosSincronizacao,
                                                     RepositorioProdutoAplicacao repositorioProdutoAplicacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSecaoProdutoAplicacao = repositorioSecaoProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.repositorioProdutoAplicacao = repositorioProdutoAplicacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            // Atributos converts the name to NomeEntidade and the width to Metre once, so the
            // validation and the aggregate constructor share the same typed values.
            Atributos atributos = new Atributos(request.Nome, request.DeslocamentoX, request.DeslocamentoY, request.Largura);

            // PreValidacao returns null when there is nothing to report and a ready event list
            // otherwise. Any non-null value is handed back to the caller unchanged.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            IdentidadeProdutoAplicacao         identidadeProdutoAplicacao = new IdentidadeProdutoAplicacao(request.IdentidadeProdutoAplicacao);

            // Name uniqueness is checked before this lookup. A request with both a duplicate name
            // and an unknown product application therefore reports only the name conflict.
            bool produtoAplicacaoFoiEncontrado = await repositorioProdutoAplicacao.Existe(identidadeProdutoAplicacao, cancellationToken).NoSync();

            // The event type is written with its full namespace because it belongs to the
            // product-application messages namespace, which has no using directive in this file.
            if (!produtoAplicacaoFoiEncontrado) return Resultado.Evento(new Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao.Eventos.ProdutoAplicacaoNaoEncontrado(request.IdentidadeProdutoAplicacao));

            // The new identity is requested only after every check passes, so CriarNovaIdentidade
            // is not called for a rejected request.
            IdentidadeSecaoProdutoAplicacao identidade = await repositorioSecaoProdutoAplicacao.CriarNovaIdentidade(cancellationToken).NoSync();

            // Control passes to the private overload, which receives the already-built Atributos
            // so the typed values are not rebuilt from the request.
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Null signals success here, not an empty sequence. The caller tests for null, so
        /// returning an empty list would be treated as a finished response with no events.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioSecaoProdutoAplicacao.NomeExiste(atributos.Nome, cancellationToken).NoSync();

            if (nomeFoiEncontrado) return Resultado.Evento(new NomeSecaoProdutoAplicacaoJaExiste(atributos.Nome.Valor));

            return null;
        }

        /// <summary>
        /// This overload expects validation to have passed and receives an identity just obtained
        /// from the repository. It uses Adicionar rather than Salvar because the section did not
        /// exist before.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeSecaoProdutoAplicacao identidade, CadastrarSecaoProdutoAplicacao request, Atributos atributos, CancellationToken cancellationToken)
        {
            // The product-application identity is wrapped again from the request value; it is the
            // same value whose existence was confirmed in the public Handle.
            SecaoProdutoAplicacao secaoProdutoAplicacao =
                new SecaoProdutoAplicacao(identidade, new IdentidadeProdutoAplicacao(request.IdentidadeProdutoAplicacao),
                                          atributos.Nome, atributos.DeslocamentoX, atributos.DeslocamentoY,
                                          atributos.Largura);

            // The synchronization session is prepared from the request before the unit of work
            // opens, so the transaction only has to persist it.
            SessaoSincronizacao sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The insert and the session save go through one context and are committed together.
            // If either throws, Commit is skipped, and the using block still disposes the unit of
            // work.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioSecaoProdutoAplicacao.Adicionar(secaoProdutoAplicacao,
                                                                 unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event is read back from the aggregate's properties rather than from the request.
            // Largura.Value unwraps the Metre into the plain number the event carries.
            return Resultado.Evento(new SecaoProdutoAplicacaoCadastrada(secaoProdutoAplicacao.Identidade.Valor,
                                                                                 secaoProdutoAplicacao.ProdutoAplicacao.Valor,
                                                                                 secaoProdutoAplicacao.Nome.Valor,
                                                                                 secaoProdutoAplicacao.DeslocamentoX,
                                                                                 secaoProdutoAplicacao.DeslocamentoY,
                                                                                 secaoProdutoAplicacao.Largura.Value));
        }

        /// <summary>
        /// This struct groups the converted request values: a NomeEntidade name, two raw float
        /// offsets and a Metre width, so they pass between validation and creation as one value.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly float        DeslocamentoX;
            public readonly float        DeslocamentoY;
            public readonly Metre        Largura;

            public Atributos(string nome, float deslocamentoX, float deslocamentoY, float largura)
            {
                Nome          = new NomeEntidade(nome);
                DeslocamentoX = deslocamentoX;
                DeslocamentoY = deslocamentoY;
                Largura       = new Metre(largura);
            }
        }
    }
}
