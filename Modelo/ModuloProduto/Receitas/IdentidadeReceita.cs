namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto
{
    /// <summary>The identity of a recipe.</summary>
    public sealed record IdentidadeReceita(int Valor);
}
