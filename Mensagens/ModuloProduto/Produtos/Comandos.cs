using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos
{
    /// <summary>Asks to rename a product.</summary>
    public sealed class AlterarNomeProduto : Command
    {
        public AlterarNomeProduto(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register a product under a new identity.</summary>
    public class CadastrarProduto : Command
    {
        public CadastrarProduto(string nome, string unidade, int identidadeTipo)
        {
            Nome = nome;
            Unidade = unidade;
            IdentidadeTipo = identidadeTipo;
        }

        public string Nome { get; }

        public string Unidade { get; }

        public int IdentidadeTipo { get; }
    }

    /// <summary>Asks to register a product under the identity given.</summary>
    public sealed class CadastrarProdutoComIdentidade : CadastrarProduto
    {
        public CadastrarProdutoComIdentidade(int identidade, string nome, string unidade, int identidadeTipo)
            : base(nome, unidade, identidadeTipo)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks to remove a product.</summary>
    public sealed class DescadastrarProduto : Command
    {
        public DescadastrarProduto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks to change the unit a product is measured in.</summary>
    public sealed class AlterarUnidadeProduto : Command
    {
        public AlterarUnidadeProduto(int identidade, string novaUnidade)
        {
            Identidade = identidade;
            NovaUnidade = novaUnidade;
        }

        public int Identidade { get; }

        public string NovaUnidade { get; }
    }

    /// <summary>Asks to change a product's name and unit together.</summary>
    public sealed class AlterarProduto : Command
    {
        public AlterarProduto(int identidade, string novoNome, string novaUnidade)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovaUnidade = novaUnidade;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public string NovaUnidade { get; }
    }

    /// <summary>Asks how many records refer to a product.</summary>
    public sealed class ObterSomaReferenciasProduto : Query<SomaReferenciasProduto>
    {
        public ObterSomaReferenciasProduto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
