/*
 * Wraps one int; as a record, equal keys share Valor.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeAtividade(int Valor);
}
