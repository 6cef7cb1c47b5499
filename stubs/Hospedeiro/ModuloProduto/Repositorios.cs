// Stand-in for the host's repositories of ModuloProduto: product categories, product types,
// products and recipes kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoCategoriaProduto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoTipoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Hospedeiro
{
    public sealed class RepositorioCategoriaProdutoMemoria : RepositorioMemoria<CategoriaProduto, IdentidadeCategoriaProduto>, RepositorioCategoriaProduto
    {
        public RepositorioCategoriaProdutoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioTipoProdutoMemoria : RepositorioMemoria<TipoProduto, IdentidadeTipoProduto>, RepositorioTipoProduto
    {
        public RepositorioTipoProdutoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioProdutoMemoria : RepositorioMemoria<Produto, IdentidadeProduto>, RepositorioProduto
    {
        public RepositorioProdutoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioReceitaMemoria : RepositorioMemoria<Receita, IdentidadeReceita>, RepositorioReceita
    {
        public RepositorioReceitaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    /// <summary>Reads the same table of recipes as RepositorioReceitaMemoria.</summary>
    public sealed class RepositorioLeituraReceitaMemoria : RepositorioMemoria<Receita, IdentidadeReceita>, RepositorioLeituraReceita
    {
        public RepositorioLeituraReceitaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
