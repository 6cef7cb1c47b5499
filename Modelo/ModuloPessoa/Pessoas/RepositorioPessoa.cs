using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa
{
    /// <summary>Stores people.</summary>
    public interface RepositorioPessoa
    {
        Task<bool> Existe(IdentidadePessoa identidade, CancellationToken cancellationToken);
    }
}
