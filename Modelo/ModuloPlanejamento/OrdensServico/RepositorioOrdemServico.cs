using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico
{
    public interface RepositorioOrdemServico : RepositorioInicializavel
    {
        /// <summary>The one asked for, or null when there is none with that identity.</summary>
        Task<OrdemServico> Restaurar(IdentidadeOrdemServico identidade, CancellationToken cancellationToken);
    }
}
