using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento
{
    /// <summary>The stored plannings.</summary>
    public interface RepositorioPlanejamento : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadePlanejamento identidade, CancellationToken cancellationToken);
    }
}
