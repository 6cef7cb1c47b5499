namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies a maintenance event type.</summary>
    public sealed record IdentidadeTipoEventoManutencao(int Valor);
}
