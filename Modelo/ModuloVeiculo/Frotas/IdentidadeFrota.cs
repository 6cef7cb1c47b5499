/*
 * Wraps a fleet's integer key, compared by value as a record.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo
{
    public sealed record IdentidadeFrota(int Valor);
}
