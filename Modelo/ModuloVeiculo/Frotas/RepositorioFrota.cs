using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota
{
    public interface RepositorioFrota
    {
        Task<bool> Existe(IdentidadeFrota identidade, CancellationToken cancellationToken);
    }
}
