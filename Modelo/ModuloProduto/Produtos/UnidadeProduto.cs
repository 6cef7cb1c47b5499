namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto
{
    /// <summary>The unit a product is measured in, as written.</summary>
    public sealed record UnidadeProduto(string Valor);
}
