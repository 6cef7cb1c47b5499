/*
 * A composite key that is equal only when both the IdentidadeReceita and the IdentidadeOperacao
 * match.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    public sealed record IdentidadeReceitaOperacao(IdentidadeReceita Receita, IdentidadeOperacao Operacao);
}
