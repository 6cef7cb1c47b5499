/*
 * Wraps a vehicle's integer key; equal Valor means equal identities.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo
{
    public sealed record IdentidadeVeiculo(int Valor);
}
