/*
 * The narrow read side of vehicle checklist storage, holding just Existe.
 * RepositorioChecklistVeiculo extends it, so any full repository also satisfies this one.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo
{
    /// <summary>Reads stored vehicle checklists.</summary>
    public interface RepositorioLeituraChecklistVeiculo
    {
        Task<bool> Existe(IdentidadeChecklistVeiculo identidade, CancellationToken cancellationToken);
    }
}
