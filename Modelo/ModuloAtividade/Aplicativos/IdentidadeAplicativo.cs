/*
 * Wraps one int; as a record, new(3) equals new(3) by Valor.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeAplicativo(int Valor);
}
