/*
 * The write side of vehicle checklist item storage. It adds identity generation and Adicionar,
 * Salvar and Remover on top of RepositorioInicializavel and
 * RepositorioLeituraItemChecklistVeiculo, which carries Existe, Restaurar and NomeExiste. The
 * writes take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo
{
    /// <summary>Stores vehicle checklist items.</summary>
    public interface RepositorioItemChecklistVeiculo : RepositorioLeituraItemChecklistVeiculo, RepositorioInicializavel
    {
        Task<IdentidadeItemChecklistVeiculo> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(ItemChecklistVeiculo itemChecklistVeiculo, WorkContext context);

        Task Salvar(ItemChecklistVeiculo itemChecklistVeiculo, WorkContext context);

        Task Remover(ItemChecklistVeiculo itemChecklistVeiculo, WorkContext context);
    }
}
