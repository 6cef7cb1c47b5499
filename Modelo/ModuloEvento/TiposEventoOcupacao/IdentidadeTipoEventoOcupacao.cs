namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies an occupancy event type.</summary>
    public sealed record IdentidadeTipoEventoOcupacao(int Valor);
}
