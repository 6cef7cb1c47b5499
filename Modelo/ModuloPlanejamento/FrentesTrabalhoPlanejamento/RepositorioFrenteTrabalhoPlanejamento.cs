/*
 * Contract for storing links between a work front and a plan. There is no Salvar, because a link
 * holds only its identity and has nothing to change.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoPlanejamento
{
    public interface RepositorioFrenteTrabalhoPlanejamento
    {
        /// <summary>
        /// Looked up by the pair of work front and plan.
        /// </summary>
        Task<FrenteTrabalhoPlanejamento> Restaurar(IdentidadeFrenteTrabalhoPlanejamento identidade, CancellationToken cancellationToken);

        Task Adicionar(FrenteTrabalhoPlanejamento frenteTrabalhoPlanejamento, WorkContext context);

        Task Remover(FrenteTrabalhoPlanejamento frenteTrabalhoPlanejamento, WorkContext context);
    }
}
