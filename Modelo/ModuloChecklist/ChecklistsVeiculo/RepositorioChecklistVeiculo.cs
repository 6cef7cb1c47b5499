using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo
{
    public interface RepositorioChecklistVeiculo : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeChecklistVeiculo identidade, CancellationToken cancellationToken);
    }
}
