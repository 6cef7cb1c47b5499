namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies an expense event type.</summary>
    public sealed record IdentidadeTipoEventoGasto(int Valor);
}
