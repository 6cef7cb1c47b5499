/*
 * Contract for storing links between a work front and a micro-plan. There is no Salvar, because a
 * link holds only its identity and has nothing to change.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoMicroPlanejamento
{
    public interface RepositorioFrenteTrabalhoMicroPlanejamento
    {
        /// <summary>
        /// Looked up by the pair of work front and micro-plan.
        /// </summary>
        Task<FrenteTrabalhoMicroPlanejamento> Restaurar(IdentidadeFrenteTrabalhoMicroPlanejamento identidade, CancellationToken cancellationToken);

        Task Adicionar(FrenteTrabalhoMicroPlanejamento frenteTrabalhoMicroPlanejamento, WorkContext context);

        Task Remover(FrenteTrabalhoMicroPlanejamento frenteTrabalhoMicroPlanejamento, WorkContext context);
    }
}
