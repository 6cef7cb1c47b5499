namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    /// <summary>Identifies a planning.</summary>
    public sealed record IdentidadePlanejamento(int Valor);
}
