// Stand-in for the host's repositories of the planning module (plans, micro-plans, service orders,
// drivers and the work-front links), kept in the in-memory store.
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMotorista;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoOrdemServico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoPlanejamento;

namespace Hospedeiro.ModuloPlanejamento
{
    public sealed class RepositorioPlanejamentoMemoria : RepositorioMemoria<Planejamento, IdentidadePlanejamento>, RepositorioPlanejamento
    {
        public RepositorioPlanejamentoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioMicroPlanejamentoMemoria : RepositorioMemoria<MicroPlanejamento, IdentidadeMicroPlanejamento>, RepositorioMicroPlanejamento
    {
        public RepositorioMicroPlanejamentoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }

        public Task<bool> NomeCurtoExiste(NomeCurtoEntidade nomeCurto, CancellationToken cancellationToken)
        {
            return Task.FromResult(Todos().Any(agregado => Equals(agregado.NomeCurto, nomeCurto)));
        }
    }

    public sealed class RepositorioOrdemServicoMemoria : RepositorioMemoria<OrdemServico, IdentidadeOrdemServico>, RepositorioOrdemServico
    {
        public RepositorioOrdemServicoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }

        public Task<bool> NomeCurtoExiste(NomeCurtoEntidade nomeCurto, CancellationToken cancellationToken)
        {
            return Task.FromResult(Todos().Any(agregado => Equals(agregado.NomeCurto, nomeCurto)));
        }
    }

    public sealed class RepositorioMotoristaMemoria : RepositorioMemoria<Motorista, IdentidadeMotorista>, RepositorioMotorista
    {
        public RepositorioMotoristaMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioFrenteTrabalhoMicroPlanejamentoMemoria : RepositorioMemoria<FrenteTrabalhoMicroPlanejamento, IdentidadeFrenteTrabalhoMicroPlanejamento>, RepositorioFrenteTrabalhoMicroPlanejamento
    {
        public RepositorioFrenteTrabalhoMicroPlanejamentoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioFrenteTrabalhoOrdemServicoMemoria : RepositorioMemoria<FrenteTrabalhoOrdemServico, IdentidadeFrenteTrabalhoOrdemServico>, RepositorioFrenteTrabalhoOrdemServico
    {
        public RepositorioFrenteTrabalhoOrdemServicoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioFrenteTrabalhoPlanejamentoMemoria : RepositorioMemoria<FrenteTrabalhoPlanejamento, IdentidadeFrenteTrabalhoPlanejamento>, RepositorioFrenteTrabalhoPlanejamento
    {
        public RepositorioFrenteTrabalhoPlanejamentoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
