/*
 * Full persistence contract for ChecklistVeiculo. It is built on
 * RepositorioLeituraChecklistVeiculo, which supplies Existe, and on RepositorioInicializavel. It
 * adds name lookup, identity generation for new checklists and the writes. Reads take a
 * CancellationToken, while Adicionar, Salvar and Remover take a WorkContext. Code needing only
 * existence checks can depend on the read interface.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo
{
    /// <summary>Stores vehicle checklists.</summary>
    public interface RepositorioChecklistVeiculo : RepositorioLeituraChecklistVeiculo, RepositorioInicializavel
    {
        /// <summary>A copy of the stored vehicle checklist, or null when there is none.</summary>
        Task<ChecklistVeiculo> Restaurar(IdentidadeChecklistVeiculo identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<IdentidadeChecklistVeiculo> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(ChecklistVeiculo checklistVeiculo, WorkContext context);

        Task Salvar(ChecklistVeiculo checklistVeiculo, WorkContext context);

        Task Remover(ChecklistVeiculo checklistVeiculo, WorkContext context);
    }
}
