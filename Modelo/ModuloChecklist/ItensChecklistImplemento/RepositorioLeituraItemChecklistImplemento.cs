using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento
{
    /// <summary>Reads stored implement checklist items.</summary>
    public interface RepositorioLeituraItemChecklistImplemento
    {
        Task<bool> Existe(IdentidadeItemChecklistImplemento identidade, CancellationToken cancellationToken);

        /// <summary>A copy of the stored implement checklist item, or null when there is none.</summary>
        Task<ItemChecklistImplemento> Restaurar(IdentidadeItemChecklistImplemento identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);
    }
}
