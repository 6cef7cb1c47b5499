// Stand-in for the host's repositories of ModuloProduto: one in-memory repository per repository interface.
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;

namespace Hospedeiro
{
    public sealed class RepositorioReceitaMemoria : RepositorioMemoria<Receita, IdentidadeReceita>, RepositorioReceita
    {
        public RepositorioReceitaMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
