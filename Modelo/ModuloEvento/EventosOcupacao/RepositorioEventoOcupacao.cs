/*
 * Declares how occupancy events are stored and found. CriarNovaIdentidade, Existe, Restaurar and
 * NomeExiste take a cancellation token and return an identity, a flag or an event. Adicionar,
 * Salvar and Remover take the aggregate with a WorkContext and no token.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao
{
    /// <summary>Stores the occupancy events.</summary>
    public interface RepositorioEventoOcupacao
    {
        Task<IdentidadeEventoOcupacao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeEventoOcupacao identidade, CancellationToken cancellationToken);

        /// <summary>Null when no occupancy event has the identity.</summary>
        Task<EventoOcupacao> Restaurar(IdentidadeEventoOcupacao identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Asks about a name rather than an identity, and answers only whether that name is in use.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(EventoOcupacao agregado, WorkContext context);

        Task Salvar(EventoOcupacao agregado, WorkContext context);

        Task Remover(EventoOcupacao agregado, WorkContext context);
    }
}
