using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo
{
    /// <summary>Reads stored vehicle checklist items.</summary>
    public interface RepositorioLeituraItemChecklistVeiculo
    {
        Task<bool> Existe(IdentidadeItemChecklistVeiculo identidade, CancellationToken cancellationToken);

        /// <summary>A copy of the stored vehicle checklist item, or null when there is none.</summary>
        Task<ItemChecklistVeiculo> Restaurar(IdentidadeItemChecklistVeiculo identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);
    }
}
