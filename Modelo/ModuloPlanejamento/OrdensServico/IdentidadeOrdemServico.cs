/*
 * Identifies a service order by a single integer, compared by value.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    public sealed record IdentidadeOrdemServico(int Valor);
}
