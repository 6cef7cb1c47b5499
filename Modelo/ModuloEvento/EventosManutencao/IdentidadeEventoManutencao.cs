namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies a maintenance event.</summary>
    public sealed record IdentidadeEventoManutencao(int Valor);
}
