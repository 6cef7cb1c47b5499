// Stand-in for the host's repositories of ModuloEmpresa: one in-memory repository per repository interface.
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;

namespace Hospedeiro
{
    public sealed class RepositorioEmpresaMemoria : RepositorioMemoria<Empresa, IdentidadeEmpresa>, RepositorioEmpresa
    {
        public RepositorioEmpresaMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
