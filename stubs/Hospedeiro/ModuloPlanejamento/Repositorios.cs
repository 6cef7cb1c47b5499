// Stand-in for the host's repositories of plannings, micro-plannings and service orders, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Hospedeiro
{
    public sealed class RepositorioPlanejamentoMemoria : RepositorioMemoria<Planejamento, IdentidadePlanejamento>, RepositorioPlanejamento
    {
        public RepositorioPlanejamentoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioMicroPlanejamentoMemoria : RepositorioMemoria<MicroPlanejamento, IdentidadeMicroPlanejamento>, RepositorioMicroPlanejamento
    {
        public RepositorioMicroPlanejamentoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioOrdemServicoMemoria : RepositorioMemoria<OrdemServico, IdentidadeOrdemServico>, RepositorioOrdemServico
    {
        public RepositorioOrdemServicoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
