using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento
{
    public interface RepositorioChecklistImplemento
    {
        Task<bool> Existe(IdentidadeChecklistImplemento identidade, CancellationToken cancellationToken);
    }
}
