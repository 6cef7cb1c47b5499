namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies a sensor event type.</summary>
    public sealed record IdentidadeTipoEventoSensor(int Valor);
}
