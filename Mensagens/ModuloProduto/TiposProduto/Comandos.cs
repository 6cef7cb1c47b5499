using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto
{
    /// <summary>Asks to rename a product type.</summary>
    public sealed class AlterarNomeTipoProduto : Command
    {
        public AlterarNomeTipoProduto(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register a product type under a new identity.</summary>
    public class CadastrarTipoProduto : Command
    {
        public CadastrarTipoProduto(string nome, int identidadeCategoria)
        {
            Nome = nome;
            IdentidadeCategoria = identidadeCategoria;
        }

        public string Nome { get; }

        public int IdentidadeCategoria { get; }
    }

    /// <summary>Asks to register a product type under the identity given.</summary>
    public sealed class CadastrarTipoProdutoComIdentidade : CadastrarTipoProduto
    {
        public CadastrarTipoProdutoComIdentidade(int identidade, string nome, int identidadeCategoria)
            : base(nome, identidadeCategoria)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks to remove a product type.</summary>
    public sealed class DescadastrarTipoProduto : Command
    {
        public DescadastrarTipoProduto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to a product type.</summary>
    public sealed class ObterSomaReferenciasTipoProduto : Query<SomaReferenciasTipoProduto>
    {
        public ObterSomaReferenciasTipoProduto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
