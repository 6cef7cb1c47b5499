/*
 * Declares the storage contract for maintenance event types. CriarNovaIdentidade, Existe,
 * Restaurar and NomeExiste run asynchronously with a cancellation token. Adicionar, Salvar and
 * Remover each receive a TipoEventoManutencao and the WorkContext the write belongs to.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Model;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoManutencao
{
    /// <summary>Stores the maintenance event types.</summary>
    public interface RepositorioTipoEventoManutencao
    {
        Task<IdentidadeTipoEventoManutencao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTipoEventoManutencao identidade, CancellationToken cancellationToken);

        /// <summary>Null when no maintenance event type has the identity.</summary>
        Task<TipoEventoManutencao> Restaurar(IdentidadeTipoEventoManutencao identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Checks a name, not an identity, so the two existence questions are answered separately;
        /// the result is only a flag.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(TipoEventoManutencao agregado, WorkContext context);

        Task Salvar(TipoEventoManutencao agregado, WorkContext context);

        Task Remover(TipoEventoManutencao agregado, WorkContext context);
    }
}
