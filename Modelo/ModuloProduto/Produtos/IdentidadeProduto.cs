namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto
{
    /// <summary>The identity of a product.</summary>
    public sealed record IdentidadeProduto(int Valor);
}
