using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo
{
    public interface RepositorioVeiculo
    {
        Task<bool> Existe(IdentidadeVeiculo identidade, CancellationToken cancellationToken);
    }
}
