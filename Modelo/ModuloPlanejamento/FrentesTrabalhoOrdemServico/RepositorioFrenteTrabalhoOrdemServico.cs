/*
 * Contract for storing links between a work front and a service order. There is no Salvar, because
 * a link holds only its identity and has nothing to change.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoOrdemServico
{
    public interface RepositorioFrenteTrabalhoOrdemServico
    {
        /// <summary>
        /// Looked up by the pair of work front and service order.
        /// </summary>
        Task<FrenteTrabalhoOrdemServico> Restaurar(IdentidadeFrenteTrabalhoOrdemServico identidade, CancellationToken cancellationToken);

        Task Adicionar(FrenteTrabalhoOrdemServico frenteTrabalhoOrdemServico, WorkContext context);

        Task Remover(FrenteTrabalhoOrdemServico frenteTrabalhoOrdemServico, WorkContext context);
    }
}
