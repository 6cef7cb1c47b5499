namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento
{
    /// <summary>Identifies an occupancy event.</summary>
    public sealed record IdentidadeEventoOcupacao(int Valor);
}
