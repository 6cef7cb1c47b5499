namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal
{
    /// <summary>Identifies one farm.</summary>
    public sealed record IdentidadeFazenda(int Valor);
}
