using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento
{
    /// <summary>The stored micro-plannings.</summary>
    public interface RepositorioMicroPlanejamento : RepositorioInicializavel
    {
        /// <summary>The record, or null when there is none with that identity.</summary>
        Task<MicroPlanejamento> Restaurar(IdentidadeMicroPlanejamento identidade, CancellationToken cancellationToken);
    }
}
