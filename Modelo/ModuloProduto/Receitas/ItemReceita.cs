using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.ComponenteRegistrador
{
    /// <summary>One item of a recipe: a product and its concentration.</summary>
    public sealed record ItemReceita(IdentidadeProduto Produto, Porcentagem Concentracao);
}
