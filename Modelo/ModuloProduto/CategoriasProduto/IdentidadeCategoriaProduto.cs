namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto
{
    /// <summary>The identity of a product category.</summary>
    public sealed record IdentidadeCategoriaProduto(int Valor);
}
