/*
 * Defines storage for expense events: identity creation, existence and name queries, restore by
 * identity, and additions, saves and removals under the caller's WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto
{
    /// <summary>Stores the expense events.</summary>
    public interface RepositorioEventoGasto
    {
        Task<IdentidadeEventoGasto> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeEventoGasto identidade, CancellationToken cancellationToken);

        /// <summary>Null when no expense event has the identity.</summary>
        Task<EventoGasto> Restaurar(IdentidadeEventoGasto identidade, CancellationToken cancellationToken);

        /// <summary>
        /// EventoGasto.AlterarNome doesn't consult this, so a duplicate name is caught only where a
        /// caller checks here first.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(EventoGasto agregado, WorkContext context);

        Task Salvar(EventoGasto agregado, WorkContext context);

        Task Remover(EventoGasto agregado, WorkContext context);
    }
}
