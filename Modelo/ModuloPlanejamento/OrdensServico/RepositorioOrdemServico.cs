/*
 * Contract for storing service orders. CriarNovaIdentidade supplies a new identity, the Existe
 * queries answer checks, Restaurar loads one, and Adicionar, Salvar and Remover write within a
 * WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico
{
    public interface RepositorioOrdemServico
    {
        Task<IdentidadeOrdemServico> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeOrdemServico identidade, CancellationToken cancellationToken);

        Task<OrdemServico> Restaurar(IdentidadeOrdemServico identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Takes only the name, with no micro-plan or identity, so it cannot tell which order holds
        /// it.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>
        /// Checked apart from the full name, since an order may have no short name.
        /// </summary>
        Task<bool> NomeCurtoExiste(NomeCurtoEntidade nomeCurto, CancellationToken cancellationToken);

        Task Adicionar(OrdemServico ordemServico, WorkContext context);

        Task Salvar(OrdemServico ordemServico, WorkContext context);

        Task Remover(OrdemServico ordemServico, WorkContext context);
    }
}
