using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao
{
    /// <summary>Identifies a recipe of a mission: the recipe and the mission.</summary>
    public sealed record IdentidadeReceitaMissao
    {
        public IdentidadeReceitaMissao(IdentidadeReceita identidadeReceita, IdentidadeMissao identidadeMissao)
        {
            Receita = identidadeReceita;
            Missao = identidadeMissao;
        }

        public IdentidadeReceita Receita { get; }

        public IdentidadeMissao Missao { get; }
    }
}
