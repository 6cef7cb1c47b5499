using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas
{
    /// <summary>Asks to rename a recipe.</summary>
    public sealed class AlterarNomeReceita : Command
    {
        public AlterarNomeReceita(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register a recipe under a new identity.</summary>
    public class CadastrarReceita : Command
    {
        public CadastrarReceita(string nome, ItemReceitaReceita[] itemsReceita)
        {
            Nome = nome;
            ItemsReceita = itemsReceita;
        }

        public string Nome { get; }

        public ItemReceitaReceita[] ItemsReceita { get; }
    }

    /// <summary>Asks to register a recipe under the identity given.</summary>
    public sealed class CadastrarReceitaComIdentidade : CadastrarReceita
    {
        public CadastrarReceitaComIdentidade(int identidade, string nome, ItemReceitaReceita[] itemsReceita)
            : base(nome, itemsReceita)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks to remove a recipe.</summary>
    public sealed class DescadastrarReceita : Command
    {
        public DescadastrarReceita(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks to replace the items of a recipe; a null or empty list clears them.</summary>
    public sealed class AlterarItemsReceita : Command
    {
        public AlterarItemsReceita(int identidade, ItemReceitaReceita[] novosItems)
        {
            Identidade = identidade;
            NovosItems = novosItems;
        }

        public int Identidade { get; }

        public ItemReceitaReceita[] NovosItems { get; }
    }

    /// <summary>Asks how many records refer to a recipe.</summary>
    public sealed class ObterSomaReferenciasReceita : Query<SomaReferenciasReceita>
    {
        public ObterSomaReferenciasReceita(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
