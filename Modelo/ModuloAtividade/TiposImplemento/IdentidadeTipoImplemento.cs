/*
 * An integer key in a record; an equal Valor means an equal identity.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeTipoImplemento(int Valor);
}
