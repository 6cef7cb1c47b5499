
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Dados
{
    /// <summary>The number of records that refer to a product category.</summary>
    public sealed class SomaReferenciasCategoriaProduto
    {
        public SomaReferenciasCategoriaProduto(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
