using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Eventos
{
    /// <summary>Tells that no product has the identity.</summary>
    public sealed class ProdutoNaoEncontrado : EventMessage
    {
        public ProdutoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by a product.</summary>
    public sealed class NomeProdutoJaExiste : EventMessage
    {
        public NomeProdutoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that a product was renamed.</summary>
    public sealed class NomeProdutoAlterado : EventMessage
    {
        public NomeProdutoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by a product.</summary>
    public sealed class ProdutoJaExiste : EventMessage
    {
        public ProdutoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a product was registered.</summary>
    public sealed class ProdutoCadastrado : EventMessage
    {
        public ProdutoCadastrado(int identidadeTipo, int identidade, string nome, string unidade)
        {
            IdentidadeTipo = identidadeTipo;
            Identidade = identidade;
            Nome = nome;
            Unidade = unidade;
        }

        public int IdentidadeTipo { get; }

        public int Identidade { get; }

        public string Nome { get; }

        public string Unidade { get; }
    }

    /// <summary>Tells that a product is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarProdutoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarProdutoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a product was removed.</summary>
    public sealed class ProdutoDescadastrado : EventMessage
    {
        public ProdutoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a product's unit was changed.</summary>
    public sealed class UnidadeProdutoAlterado : EventMessage
    {
        public UnidadeProdutoAlterado(int identidade, string novaUnidade)
        {
            Identidade = identidade;
            NovaUnidade = novaUnidade;
        }

        public int Identidade { get; }

        public string NovaUnidade { get; }
    }
}
