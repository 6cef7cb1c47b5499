/*
 * Handles registering and deregistering product applications, each belonging to an operation
 * configuration. Registration checks that the name is free and that the configuration exists, in
 * that order. It then takes a new identity, builds the aggregate, and saves it with its
 * synchronization in one unit of work. Deregistration restores the product, initializes
 * synchronization, and removes the product and saves the synchronization in one unit of work. Each
 * handler returns a single event, either a failure or the success.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using ProdutoAplicacaoConfiguracaoOperacao =Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao.ProdutoAplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.ProdutosAplicacao
{
    /// <summary>
    /// Registers a product application under an operation configuration that must already exist.
    /// </summary>
    internal sealed class CasoUsoCadastrarProdutoAplicacao : CommandHandler<CadastrarProdutoAplicacao>
    {
        private readonly RepositorioProdutoAplicacao repositorioProdutoAplicacao;
        private readonly RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarProdutoAplicacao(
            RepositorioProdutoAplicacao repositorioProdutoAplicacao,
            RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoProdutoAplicacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioProdutoAplicacao = repositorioProdutoAplicacao;
            this.repositorioConfiguracaoOperacao = repositorioConfiguracaoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The name check runs before the configuration lookup, so a taken name is reported even
        /// when the configuration id is also unknown. A new identity is requested only when both
        /// checks pass.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarProdutoAplicacao request,
            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // A null result means no error. Otherwise the returned list already holds the
            // NomeProdutoAplicacaoJaExiste event.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidadeConfiguracaoOperacao = new IdentidadeConfiguracaoOperacao(request.IdentidadeConfiguracao);
            var configuracaoOperacaoFoiEncontrada =
                await repositorioConfiguracaoOperacao.Existe(identidadeConfiguracaoOperacao, cancellationToken).NoSync();

            // The failure event uses the raw configuration id from the request.
            if (!configuracaoOperacaoFoiEncontrada)
                return Resultado.Evento(
                    new ConfiguracaoOperacaoNaoEncontrada(request.IdentidadeConfiguracao));


            var identidade = await repositorioProdutoAplicacao.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when the name is free, rather than an empty list. The caller relies on that
        /// null test.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioProdutoAplicacao.NomeExiste(atributos.Nome,
                cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(
                    new NomeProdutoAplicacaoJaExiste(atributos.Nome.Valor));

            return null;
        }

        /// <summary>
        /// Builds the aggregate from checked values, initializes synchronization outside the
        /// transaction, then adds the product and saves the synchronization under one Commit.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeProdutoAplicacao identidade, CadastrarProdutoAplicacao request,
            Atributos atributos, CancellationToken cancellationToken)
        {
            // The alias is used here because the name ProdutoAplicacao also appears as a namespace
            // segment in this file's imports.
            var produtoAplicacao =
                new ProdutoAplicacaoConfiguracaoOperacao(identidade, new IdentidadeConfiguracaoOperacao(request.IdentidadeConfiguracao), atributos.Nome);

            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Disposal ends the unit of work on every path. If either write throws, Commit is
            // skipped.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioProdutoAplicacao.Adicionar(produtoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event's id, configuration and name are read from the new aggregate.
            return Resultado.Evento(
                new ProdutoAplicacaoCadastrado(produtoAplicacao.Identidade.Valor, produtoAplicacao.ConfiguracaoOperacao.Valor, produtoAplicacao.Nome.Valor));
        }

        /// <summary>
        /// Holds the name value object so that validation and construction share one instance.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;

            public Atributos(string nome)
            {
                Nome = new NomeEntidade(nome);
            }
        }
    }

    /// <summary>
    /// Deregisters an existing product application and synchronizes the removal.
    /// </summary>
    internal sealed class CasoUsoDescadastrarProdutoAplicacao : CommandHandler<DescadastrarProdutoAplicacao>
    {
        private readonly Bus bus;
        private readonly RepositorioProdutoAplicacao repositorioProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarProdutoAplicacao(Bus bus, RepositorioProdutoAplicacao repositorioProdutoAplicacao, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoProdutoAplicacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioProdutoAplicacao = repositorioProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// An unknown id returns ProdutoAplicacaoNaoEncontrado. Otherwise the restored aggregate is
        /// what gets removed.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarProdutoAplicacao request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeProdutoAplicacao(request.Identidade);
            var produtoAplicacao = await repositorioProdutoAplicacao.Restaurar(identidade, cancellationToken).NoSync();

            if (produtoAplicacao == null)
                return Resultado.Evento(new ProdutoAplicacaoNaoEncontrado(request.Identidade));

            // Synchronization is initialized from the request before the unit of work opens, as in
            // the other handlers.
            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // The removal and the synchronization's Salvar share the unit of work's context,
                // so one Commit covers both.
                await repositorioProdutoAplicacao.Remover(produtoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            
            // The name comes from the aggregate restored before removal, since the request carries
            // only the id.
            return Resultado.Evento(new ProdutoAplicacaoDescadastrado(request.Identidade, produtoAplicacao.Nome.Valor));
        }
    }

}
