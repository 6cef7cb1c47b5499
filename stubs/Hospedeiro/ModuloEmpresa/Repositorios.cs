// Stand-in for the host's repositories of the Empresa module, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Hospedeiro.ModuloEmpresa
{
    public sealed class RepositorioEmpresaMemoria : RepositorioMemoria<Empresa, IdentidadeEmpresa>, RepositorioEmpresa
    {
        public RepositorioEmpresaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioFrenteTrabalhoMemoria : RepositorioMemoria<FrenteTrabalho, IdentidadeFrenteTrabalho>, RepositorioFrenteTrabalho
    {
        public RepositorioFrenteTrabalhoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
