/*
 * Declares the storage contract for occupancy event types. Identity creation and the three lookups
 * (by identity, restore, and by name) take a cancellation token. Adicionar, Salvar and Remover
 * take a TipoEventoOcupacao with a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoOcupacao
{
    /// <summary>Stores the occupancy event types.</summary>
    public interface RepositorioTipoEventoOcupacao
    {
        Task<IdentidadeTipoEventoOcupacao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTipoEventoOcupacao identidade, CancellationToken cancellationToken);

        /// <summary>Null when no occupancy event type has the identity.</summary>
        Task<TipoEventoOcupacao> Restaurar(IdentidadeTipoEventoOcupacao identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Answers whether a NomeEntidade is taken, independent of any identity.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(TipoEventoOcupacao agregado, WorkContext context);

        Task Salvar(TipoEventoOcupacao agregado, WorkContext context);

        Task Remover(TipoEventoOcupacao agregado, WorkContext context);
    }
}
