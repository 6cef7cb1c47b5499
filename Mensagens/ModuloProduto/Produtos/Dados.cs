
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados
{
    /// <summary>The number of records that refer to a product.</summary>
    public sealed class SomaReferenciasProduto
    {
        public SomaReferenciasProduto(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }

    /// <summary>Names a product within a recipe item.</summary>
    public sealed class ReferenciaProduto
    {
        public ReferenciaProduto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>One item of a recipe as a message gives it: a product and its concentration in percent.</summary>
    public sealed class ItemReceitaReceita
    {
        public ItemReceitaReceita(ReferenciaProduto produto, double concentracao)
        {
            Produto = produto;
            Concentracao = concentracao;
        }

        public ReferenciaProduto Produto { get; }

        public double Concentracao { get; }
    }
}
