// Stand-in for the host's repositories of the product module, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Hospedeiro
{
    public sealed class RepositorioLeituraReceitaMemoria : RepositorioMemoria<Receita, IdentidadeReceita>, RepositorioLeituraReceita
    {
        public RepositorioLeituraReceitaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
