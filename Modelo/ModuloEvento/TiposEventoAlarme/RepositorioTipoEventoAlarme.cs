/*
 * Declares the storage contract for alarm event types, with the same shape as the other event
 * repositories. Identity creation and reads are asynchronous and cancellable, while Adicionar,
 * Salvar and Remover pass the TipoEventoAlarme with a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoAlarme
{
    /// <summary>Stores the alarm event types.</summary>
    public interface RepositorioTipoEventoAlarme
    {
        Task<IdentidadeTipoEventoAlarme> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTipoEventoAlarme identidade, CancellationToken cancellationToken);

        /// <summary>Null when no alarm event type has the identity.</summary>
        Task<TipoEventoAlarme> Restaurar(IdentidadeTipoEventoAlarme identidade, CancellationToken cancellationToken);

        /// <summary>
        /// This is a name check, separate from Existe, which checks an identity.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(TipoEventoAlarme agregado, WorkContext context);

        Task Salvar(TipoEventoAlarme agregado, WorkContext context);

        Task Remover(TipoEventoAlarme agregado, WorkContext context);
    }
}
