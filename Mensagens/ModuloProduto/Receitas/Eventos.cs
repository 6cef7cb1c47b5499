using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos
{
    /// <summary>Tells that no recipe has the identity.</summary>
    public sealed class ReceitaNaoEncontrada : EventMessage
    {
        public ReceitaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by a recipe.</summary>
    public sealed class NomeReceitaJaExiste : EventMessage
    {
        public NomeReceitaJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that a recipe was renamed.</summary>
    public sealed class NomeReceitaAlterado : EventMessage
    {
        public NomeReceitaAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by a recipe.</summary>
    public sealed class ReceitaJaExiste : EventMessage
    {
        public ReceitaJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a recipe was registered.</summary>
    public sealed class ReceitaCadastrada : EventMessage
    {
        public ReceitaCadastrada(int identidade, string nome, ItemReceitaReceitaCadastrado[] items)
        {
            Identidade = identidade;
            Nome = nome;
            Items = items;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public ItemReceitaReceitaCadastrado[] Items { get; }
    }

    /// <summary>Tells that a recipe is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarReceitaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarReceitaComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a recipe was removed.</summary>
    public sealed class ReceitaDescadastrada : EventMessage
    {
        public ReceitaDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the items of a recipe were replaced.</summary>
    public sealed class ItemsReceitaAlterado : EventMessage
    {
        public ItemsReceitaAlterado(int identidade, ItemReceitaReceitaAlterado[] novosItems)
        {
            Identidade = identidade;
            NovosItems = novosItems;
        }

        public int Identidade { get; }

        public ItemReceitaReceitaAlterado[] NovosItems { get; }
    }

    /// <summary>One item of a recipe as ItemsReceitaAlterado tells it.</summary>
    public sealed class ItemReceitaReceitaAlterado
    {
        public ItemReceitaReceitaAlterado(int produto, double concentracao)
        {
            Produto = produto;
            Concentracao = concentracao;
        }

        public int Produto { get; }

        public double Concentracao { get; }
    }

    /// <summary>One item of a recipe as ReceitaCadastrada tells it.</summary>
    public sealed class ItemReceitaReceitaCadastrado
    {
        public ItemReceitaReceitaCadastrado(int produto, double concentracao)
        {
            Produto = produto;
            Concentracao = concentracao;
        }

        public int Produto { get; }

        public double Concentracao { get; }
    }
}
