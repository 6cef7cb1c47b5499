namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies a sensor event.</summary>
    public sealed record IdentidadeEventoSensor(int Valor);
}
