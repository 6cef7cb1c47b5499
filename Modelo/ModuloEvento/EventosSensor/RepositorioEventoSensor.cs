/*
 * Declares the storage contract for sensor events. The four lookups (a new identity, existence by
 * identity, restore, and existence by name) are asynchronous and take a cancellation token. The
 * three writes take the EventoSensor together with a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor
{
    /// <summary>Stores the sensor events.</summary>
    public interface RepositorioEventoSensor
    {
        Task<IdentidadeEventoSensor> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeEventoSensor identidade, CancellationToken cancellationToken);

        /// <summary>Null when no sensor event has the identity.</summary>
        Task<EventoSensor> Restaurar(IdentidadeEventoSensor identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Tests whether a NomeEntidade is in use, returning only a flag and no event.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(EventoSensor agregado, WorkContext context);

        Task Salvar(EventoSensor agregado, WorkContext context);

        Task Remover(EventoSensor agregado, WorkContext context);
    }
}
