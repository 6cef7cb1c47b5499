/*
 * Registers a new product from either of two commands: one lets the repository assign the
 * identity, the other supplies it and is refused if that identity already exists. Both build the
 * same Atributos and run the shared name-uniqueness check in PreValidacao. They then meet in a
 * private Handle that creates the Produto, prepares synchronization commands and adds both in one
 * unit of work. Failures return as events, success as ProdutoCadastrado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Produtos
{
    internal sealed class CasoUsoCadastrarProduto : CommandHandler<CadastrarProduto>, CommandHandler<CadastrarProdutoComIdentidade>
    {
        private readonly RepositorioProduto repositorioProduto;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarProduto(
            RepositorioProduto repositorioProduto,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoProduto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioProduto = repositorioProduto;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarProduto request, CancellationToken cancellationToken)
        {
            // Atributos converts the raw name and unit into their value types once, so the
            // validation and the new Produto use the same objects.
            var atributos = new Atributos(request.Nome, request.Unidade);

            // PreValidacao returns null to mean no errors. Any non-null result is an event list
            // handed straight back to the caller.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            // A fresh identity is requested only after the name passes, so a rejected request
            // never obtains one.
            var identidade = await repositorioProduto.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarProdutoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome, request.Unidade);

            // The name check comes before the identity check. A request whose name and identity
            // are both taken therefore gets NomeProdutoJaExiste, not ProdutoJaExiste.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeProduto(request.Identidade);
            var identidadeEncontrada = await repositorioProduto.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new ProdutoJaExiste(request.Identidade));

            // The request is passed where a CadastrarProduto is expected. The shared path then
            // reads IdentidadeTipo from it and builds synchronization commands from it together
            // with the supplied identity.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns a one-event result when the name is already used, or null when registration may
        /// proceed. Callers test for null rather than for an empty list.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(
            Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioProduto.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeProdutoJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeProduto identidade, Atributos atributos, CadastrarProduto request,
            CancellationToken cancellationToken)
        {
            // Type, name and unit come from the request and Atributos, while the identity is
            // whichever one the public handler resolved: newly created or supplied and checked.
            var produto = new Produto(
                identidade, new IdentidadeTipoProduto(request.IdentidadeTipo),
                atributos.Nome, atributos.Unidade);

            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            // Adicionar is used instead of Salvar because the product is new. It and the
            // synchronization commands are committed together through the shared Context.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioProduto.Adicionar(produto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event is filled from the aggregate's properties, so it reports the values the
            // Produto holds after construction.
            return Resultado.Evento(new ProdutoCadastrado(
                produto.TipoProduto.Valor, produto.Identidade.Valor,
                produto.Nome.Valor, produto.Unidade.Valor));
        }

        /// <summary>
        /// Pairs the converted name and unit so that both public handlers turn the request strings
        /// into value types the same way.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly UnidadeProduto Unidade;

            public Atributos(string nome, string unidade)
            {
                Nome = new NomeEntidade(nome);
                Unidade = new UnidadeProduto(unidade);
            }
        }
    }
}
