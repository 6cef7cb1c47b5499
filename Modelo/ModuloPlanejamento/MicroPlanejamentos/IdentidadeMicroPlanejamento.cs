namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    /// <summary>Identifies a micro-planning.</summary>
    public sealed record IdentidadeMicroPlanejamento(int Valor);
}
