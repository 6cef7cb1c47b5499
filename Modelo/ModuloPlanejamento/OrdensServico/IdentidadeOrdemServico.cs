namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    /// <summary>Identifies a service order.</summary>
    public sealed record IdentidadeOrdemServico(int Valor);
}
