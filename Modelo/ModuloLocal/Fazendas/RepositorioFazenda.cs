/*
 * Declares the storage contract for farms, extending RepositorioInicializavel. New identities,
 * existence by identity or name, and restoring take a cancellation token. The writes Adicionar,
 * Salvar and Remover take a Fazenda and a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda
{
    /// <summary>The stored farms.</summary>
    public interface RepositorioFazenda : RepositorioInicializavel
    {
        Task<IdentidadeFazenda> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeFazenda identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Tests a name for use, independent of identity, and yields only a flag.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>The farm, or null when there is none with that identity.</summary>
        Task<Fazenda> Restaurar(IdentidadeFazenda identidade, CancellationToken cancellationToken);

        Task Adicionar(Fazenda fazenda, WorkContext context);

        Task Salvar(Fazenda fazenda, WorkContext context);

        Task Remover(Fazenda fazenda, WorkContext context);
    }
}
