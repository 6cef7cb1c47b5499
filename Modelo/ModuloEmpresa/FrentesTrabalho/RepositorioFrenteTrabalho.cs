using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho
{
    public interface RepositorioFrenteTrabalho
    {
        Task<bool> Existe(IdentidadeFrenteTrabalho identidade, CancellationToken cancellationToken);
    }
}
