/*
 * Identifies a plan by a single integer, compared by value.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    public sealed record IdentidadePlanejamento(int Valor);
}
