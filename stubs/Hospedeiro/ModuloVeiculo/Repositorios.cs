// Stand-in for the host's repositories of the vehicle module: devices, fleets, vehicles and the
// vehicles' work-front history, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoRegistroFrenteTrabalhoVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;

namespace Hospedeiro.ModuloVeiculo
{
    public sealed class RepositorioDispositivoMemoria : RepositorioMemoria<Dispositivo, IdentidadeDispositivo>, RepositorioDispositivo
    {
        public RepositorioDispositivoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioFrotaMemoria : RepositorioMemoria<Frota, IdentidadeFrota>, RepositorioFrota
    {
        public RepositorioFrotaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioVeiculoMemoria : RepositorioMemoria<Veiculo, IdentidadeVeiculo>, RepositorioVeiculo
    {
        public RepositorioVeiculoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioRegistroFrenteTrabalhoVeiculoMemoria : RepositorioMemoria<RegistroFrenteTrabalhoVeiculo, IdentidadeRegistroFrenteTrabalhoVeiculo>, RepositorioRegistroFrenteTrabalhoVeiculo
    {
        public RepositorioRegistroFrenteTrabalhoVeiculoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
