namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto
{
    /// <summary>A total quantity of product.</summary>
    public sealed record QuantidadeProduto(float Valor);
}
