/*
 * Defines storage for maintenance events: creating identities, testing existence and names,
 * restoring one event, and writing under the caller's WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoManutencao
{
    /// <summary>Stores the maintenance events.</summary>
    public interface RepositorioEventoManutencao
    {
        /// <summary>
        /// Hands out the identity for a new event; EventoManutencao itself takes its identity from
        /// the constructor.
        /// </summary>
        Task<IdentidadeEventoManutencao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeEventoManutencao identidade, CancellationToken cancellationToken);

        /// <summary>Null when no maintenance event has the identity.</summary>
        Task<EventoManutencao> Restaurar(IdentidadeEventoManutencao identidade, CancellationToken cancellationToken);

        /// <summary>
        /// EventoManutencao.AlterarNome never calls this, so a name is compared with stored ones
        /// only where a caller checks it here.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(EventoManutencao agregado, WorkContext context);

        Task Salvar(EventoManutencao agregado, WorkContext context);

        Task Remover(EventoManutencao agregado, WorkContext context);
    }
}
