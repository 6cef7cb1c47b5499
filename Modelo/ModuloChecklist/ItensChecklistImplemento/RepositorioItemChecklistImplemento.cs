/*
 * The write side of implement checklist item storage. It adds identity generation and Adicionar,
 * Salvar and Remover on top of RepositorioInicializavel and
 * RepositorioLeituraItemChecklistImplemento, which here carries Existe, Restaurar and NomeExiste.
 * The writes take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento
{
    /// <summary>Stores implement checklist items.</summary>
    public interface RepositorioItemChecklistImplemento : RepositorioLeituraItemChecklistImplemento, RepositorioInicializavel
    {
        Task<IdentidadeItemChecklistImplemento> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(ItemChecklistImplemento itemChecklistImplemento, WorkContext context);

        Task Salvar(ItemChecklistImplemento itemChecklistImplemento, WorkContext context);

        Task Remover(ItemChecklistImplemento itemChecklistImplemento, WorkContext context);
    }
}
