/*
 * Record key of a fleet and an activity identity, equal when both parts are equal.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeFrotaAtividade(IdentidadeFrota Frota, IdentidadeAtividade Atividade);
}
