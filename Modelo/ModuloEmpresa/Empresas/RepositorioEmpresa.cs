using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa
{
    public interface RepositorioEmpresa
    {
        Task<bool> Existe(IdentidadeEmpresa identidade, CancellationToken cancellationToken);
    }
}
