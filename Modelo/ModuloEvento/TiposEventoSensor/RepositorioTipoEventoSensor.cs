/*
 * Declares the storage contract for sensor event types. The identity and lookup members are
 * asynchronous and take a cancellation token. The write members Adicionar, Salvar and Remover take
 * the TipoEventoSensor with a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoSensor
{
    /// <summary>Stores the sensor event types.</summary>
    public interface RepositorioTipoEventoSensor
    {
        Task<IdentidadeTipoEventoSensor> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTipoEventoSensor identidade, CancellationToken cancellationToken);

        /// <summary>Null when no sensor event type has the identity.</summary>
        Task<TipoEventoSensor> Restaurar(IdentidadeTipoEventoSensor identidade, CancellationToken cancellationToken);

        /// <summary>
        /// This is a lookup by name, distinct from Existe's lookup by identity, and returns only a
        /// flag.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(TipoEventoSensor agregado, WorkContext context);

        Task Salvar(TipoEventoSensor agregado, WorkContext context);

        Task Remover(TipoEventoSensor agregado, WorkContext context);
    }
}
