// Stand-in for the host's repositories of ModuloEmpresa: companies, work fronts and shifts kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Hospedeiro
{
    public sealed class RepositorioEmpresaMemoria : RepositorioMemoria<Empresa, IdentidadeEmpresa>, RepositorioEmpresa
    {
        public RepositorioEmpresaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioFrenteTrabalhoMemoria : RepositorioMemoria<FrenteTrabalho, IdentidadeFrenteTrabalho>, RepositorioFrenteTrabalho
    {
        public RepositorioFrenteTrabalhoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioTurnoMemoria : RepositorioMemoria<Turno, IdentidadeTurno>, RepositorioTurno
    {
        public RepositorioTurnoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
