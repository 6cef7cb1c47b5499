
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Dados
{
    /// <summary>The number of records that refer to a product type.</summary>
    public sealed class SomaReferenciasTipoProduto
    {
        public SomaReferenciasTipoProduto(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
