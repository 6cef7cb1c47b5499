/*
 * Contract for storing micro-plans. CriarNovaIdentidade supplies a new identity, Existe,
 * NomeExiste and NomeCurtoExiste answer checks, Restaurar loads one, and Adicionar, Salvar and
 * Remover write within a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento
{
    public interface RepositorioMicroPlanejamento
    {
        Task<IdentidadeMicroPlanejamento> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeMicroPlanejamento identidade, CancellationToken cancellationToken);

        Task<MicroPlanejamento> Restaurar(IdentidadeMicroPlanejamento identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Takes only the name, with no plan or identity, so it cannot tell which micro-plan holds
        /// it.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>
        /// Checked apart from the full name, since a micro-plan may have no short name.
        /// </summary>
        Task<bool> NomeCurtoExiste(NomeCurtoEntidade nomeCurto, CancellationToken cancellationToken);

        Task Adicionar(MicroPlanejamento microPlanejamento, WorkContext context);

        Task Salvar(MicroPlanejamento microPlanejamento, WorkContext context);

        Task Remover(MicroPlanejamento microPlanejamento, WorkContext context);
    }
}
