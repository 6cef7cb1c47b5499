namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies an alarm event.</summary>
    public sealed record IdentidadeEventoAlarme(int Valor);
}
