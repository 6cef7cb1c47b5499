namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies an alarm event type.</summary>
    public sealed record IdentidadeTipoEventoAlarme(int Valor);
}
