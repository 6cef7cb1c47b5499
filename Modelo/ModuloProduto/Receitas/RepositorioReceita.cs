using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita
{
    public interface RepositorioReceita
    {
        Task<bool> Existe(IdentidadeReceita identidade, CancellationToken cancellationToken);
    }
}
