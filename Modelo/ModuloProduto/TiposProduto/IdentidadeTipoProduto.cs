namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto
{
    /// <summary>The identity of a product type.</summary>
    public sealed record IdentidadeTipoProduto(int Valor);
}
