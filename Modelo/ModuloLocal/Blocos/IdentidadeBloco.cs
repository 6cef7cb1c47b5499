namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal
{
    /// <summary>Identifies one block of a farm.</summary>
    public sealed record IdentidadeBloco(int Valor);
}
