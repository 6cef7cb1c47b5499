using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico
{
    /// <summary>The stored service orders.</summary>
    public interface RepositorioOrdemServico : RepositorioInicializavel
    {
        /// <summary>The record, or null when there is none with that identity.</summary>
        Task<OrdemServico> Restaurar(IdentidadeOrdemServico identidade, CancellationToken cancellationToken);
    }
}
