using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Eventos
{
    /// <summary>Tells that no product category has the identity.</summary>
    public sealed class CategoriaProdutoNaoEncontrada : EventMessage
    {
        public CategoriaProdutoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by a product category.</summary>
    public sealed class NomeCategoriaProdutoJaExiste : EventMessage
    {
        public NomeCategoriaProdutoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that a product category was renamed.</summary>
    public sealed class NomeCategoriaProdutoAlterado : EventMessage
    {
        public NomeCategoriaProdutoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by a product category.</summary>
    public sealed class CategoriaProdutoJaExiste : EventMessage
    {
        public CategoriaProdutoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a product category was registered.</summary>
    public sealed class CategoriaProdutoCadastrada : EventMessage
    {
        public CategoriaProdutoCadastrada(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>Tells that a product category is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarCategoriaProdutoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarCategoriaProdutoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a product category was removed.</summary>
    public sealed class CategoriaProdutoDescadastrada : EventMessage
    {
        public CategoriaProdutoDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
