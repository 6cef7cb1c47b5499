/*
 * A composite key of implement type and activity; both parts must match.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeTipoImplementoAtividade(IdentidadeTipoImplemento TipoImplemento, IdentidadeAtividade Atividade);
}
