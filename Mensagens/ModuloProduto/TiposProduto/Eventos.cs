using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Eventos
{
    /// <summary>Tells that no product type has the identity.</summary>
    public sealed class TipoProdutoNaoEncontrado : EventMessage
    {
        public TipoProdutoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by a product type.</summary>
    public sealed class NomeTipoProdutoJaExiste : EventMessage
    {
        public NomeTipoProdutoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that a product type was renamed.</summary>
    public sealed class NomeTipoProdutoAlterado : EventMessage
    {
        public NomeTipoProdutoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by a product type.</summary>
    public sealed class TipoProdutoJaExiste : EventMessage
    {
        public TipoProdutoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a product type was registered.</summary>
    public sealed class TipoProdutoCadastrado : EventMessage
    {
        public TipoProdutoCadastrado(int identidade, int identidadeCategoria, string nome)
        {
            Identidade = identidade;
            IdentidadeCategoria = identidadeCategoria;
            Nome = nome;
        }

        public int Identidade { get; }

        public int IdentidadeCategoria { get; }

        public string Nome { get; }
    }

    /// <summary>Tells that a product type is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarTipoProdutoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoProdutoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a product type was removed.</summary>
    public sealed class TipoProdutoDescadastrado : EventMessage
    {
        public TipoProdutoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
