/*
 * Declares the storage contract for Planejamento aggregates: making identities, checking existence
 * and names, restoring, and the three writes.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento
{
    public interface RepositorioPlanejamento
    {
        Task<IdentidadePlanejamento> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadePlanejamento identidade, CancellationToken cancellationToken);

        Task<Planejamento> Restaurar(IdentidadePlanejamento identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Takes only the name, so an aggregate's own current name cannot be excluded from the
        /// check.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>
        /// Writes take a WorkContext in place of a CancellationToken, unlike the four read methods
        /// above.
        /// </summary>
        Task Adicionar(Planejamento planejamento, WorkContext context);

        Task Salvar(Planejamento planejamento, WorkContext context);

        Task Remover(Planejamento planejamento, WorkContext context);
    }
}
