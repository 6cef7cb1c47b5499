/*
 * Defines storage for alarm events: identity creation, existence and name queries, restore, and
 * writes under the caller's WorkContext. Unlike several sibling repositories, it does not extend
 * RepositorioInicializavel.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme
{
    /// <summary>Stores the alarm events.</summary>
    public interface RepositorioEventoAlarme
    {
        Task<IdentidadeEventoAlarme> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeEventoAlarme identidade, CancellationToken cancellationToken);

        /// <summary>Null when no alarm event has the identity.</summary>
        Task<EventoAlarme> Restaurar(IdentidadeEventoAlarme identidade, CancellationToken cancellationToken);

        /// <summary>
        /// EventoAlarme.AlterarNome never calls this, so a name is checked against stored events
        /// only where a caller does.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(EventoAlarme agregado, WorkContext context);

        Task Salvar(EventoAlarme agregado, WorkContext context);

        Task Remover(EventoAlarme agregado, WorkContext context);
    }
}
