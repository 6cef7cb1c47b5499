/*
 * Wraps a device's integer key; the record compares by Valor.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo
{
    public sealed record IdentidadeDispositivo(int Valor);
}
