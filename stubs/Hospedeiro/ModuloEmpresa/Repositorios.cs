// Stand-in for the host's repository of companies, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Hospedeiro
{
    public sealed class RepositorioEmpresaMemoria : RepositorioMemoria<Empresa, IdentidadeEmpresa>, RepositorioEmpresa
    {
        public RepositorioEmpresaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
