using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato
{
    /// <summary>Identifies a recipe of an operational contract: the recipe and the contract.</summary>
    public sealed record IdentidadeReceitaContratoOperacional(IdentidadeReceita Receita, IdentidadeContratoOperacional ContratoOperacional);
}
