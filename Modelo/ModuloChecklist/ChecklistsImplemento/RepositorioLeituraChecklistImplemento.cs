/*
 * The narrow read side of implement checklist storage, holding just Existe.
 * RepositorioChecklistImplemento extends it, so any full repository also satisfies this one.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento
{
    /// <summary>Reads stored implement checklists.</summary>
    public interface RepositorioLeituraChecklistImplemento
    {
        Task<bool> Existe(IdentidadeChecklistImplemento identidade, CancellationToken cancellationToken);
    }
}
