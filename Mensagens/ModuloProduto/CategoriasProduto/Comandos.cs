using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto
{
    /// <summary>Asks to rename a product category.</summary>
    public sealed class AlterarNomeCategoriaProduto : Command
    {
        public AlterarNomeCategoriaProduto(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register a product category under a new identity.</summary>
    public class CadastrarCategoriaProduto : Command
    {
        public CadastrarCategoriaProduto(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Asks to register a product category under the identity given.</summary>
    public sealed class CadastrarCategoriaProdutoComIdentidade : CadastrarCategoriaProduto
    {
        public CadastrarCategoriaProdutoComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks to remove a product category.</summary>
    public sealed class DescadastrarCategoriaProduto : Command
    {
        public DescadastrarCategoriaProduto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to a product category.</summary>
    public sealed class ObterSomaReferenciasCategoriaProduto : Query<SomaReferenciasCategoriaProduto>
    {
        public ObterSomaReferenciasCategoriaProduto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
