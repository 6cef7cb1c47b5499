/*
 * An integer key in a record, so an equal Valor means an equal identity.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeOperacao(int Valor);
}
