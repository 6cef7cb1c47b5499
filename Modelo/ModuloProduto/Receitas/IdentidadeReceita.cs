namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto
{
    /// <summary>Identifies a recipe.</summary>
    public sealed record IdentidadeReceita(int Valor);
}
