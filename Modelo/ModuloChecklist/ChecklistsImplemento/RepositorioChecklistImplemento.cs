/*
 * Full persistence contract for ChecklistImplemento. It is built on
 * RepositorioLeituraChecklistImplemento, which supplies Existe, and on RepositorioInicializavel.
 * It adds name lookup, identity generation for new checklists and the writes. Reads take a
 * CancellationToken, while Adicionar, Salvar and Remover take a WorkContext. Code that only checks
 * existence can depend on the read interface alone.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento
{
    /// <summary>Stores implement checklists.</summary>
    public interface RepositorioChecklistImplemento : RepositorioLeituraChecklistImplemento, RepositorioInicializavel
    {
        /// <summary>A copy of the stored implement checklist, or null when there is none.</summary>
        Task<ChecklistImplemento> Restaurar(IdentidadeChecklistImplemento identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<IdentidadeChecklistImplemento> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(ChecklistImplemento checklistImplemento, WorkContext context);

        Task Salvar(ChecklistImplemento checklistImplemento, WorkContext context);

        Task Remover(ChecklistImplemento checklistImplemento, WorkContext context);
    }
}
