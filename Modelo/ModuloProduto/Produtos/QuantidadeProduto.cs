namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto
{
    /// <summary>An amount of a product, in the product's unit.</summary>
    public sealed record QuantidadeProduto(float Valor);
}
