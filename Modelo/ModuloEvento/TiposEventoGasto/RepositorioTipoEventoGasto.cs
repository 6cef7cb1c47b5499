/*
 * Declares the storage contract for expense event types. Issuing a new identity, checking
 * existence by identity or by name, and restoring are asynchronous and cancellable. Adding, saving
 * and removing take the TipoEventoGasto and a WorkContext in place of a token.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoGasto
{
    /// <summary>Stores the expense event types.</summary>
    public interface RepositorioTipoEventoGasto
    {
        Task<IdentidadeTipoEventoGasto> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTipoEventoGasto identidade, CancellationToken cancellationToken);

        /// <summary>Null when no expense event type has the identity.</summary>
        Task<TipoEventoGasto> Restaurar(IdentidadeTipoEventoGasto identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Looks up by NomeEntidade instead of identity, and reports only whether a match exists.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(TipoEventoGasto agregado, WorkContext context);

        Task Salvar(TipoEventoGasto agregado, WorkContext context);

        Task Remover(TipoEventoGasto agregado, WorkContext context);
    }
}
