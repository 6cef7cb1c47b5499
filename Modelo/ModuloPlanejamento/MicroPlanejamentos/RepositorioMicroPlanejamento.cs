using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento
{
    public interface RepositorioMicroPlanejamento : RepositorioInicializavel
    {
        /// <summary>The one asked for, or null when there is none with that identity.</summary>
        Task<MicroPlanejamento> Restaurar(IdentidadeMicroPlanejamento identidade, CancellationToken cancellationToken);
    }
}
