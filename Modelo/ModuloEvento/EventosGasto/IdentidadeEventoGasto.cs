namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies an expense event.</summary>
    public sealed record IdentidadeEventoGasto(int Valor);
}
