/*
 * Record key pairing an implement and an operation identity; equal when both match.
 */
namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeImplementoOperacao(IdentidadeImplemento Implemento, IdentidadeOperacao Operacao);
}
