/*
 * Declares the storage contract for blocks, on top of what RepositorioInicializavel contributes.
 * Identity creation and lookups by identity or name are asynchronous and cancellable. Adicionar,
 * Salvar and Remover take a Bloco with a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco
{
    /// <summary>The stored blocks.</summary>
    public interface RepositorioBloco : RepositorioInicializavel
    {
        Task<IdentidadeBloco> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeBloco identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Checks a name rather than an identity, and returns only whether it is used.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>The block, or null when there is none with that identity.</summary>
        Task<Bloco> Restaurar(IdentidadeBloco identidade, CancellationToken cancellationToken);

        Task Adicionar(Bloco bloco, WorkContext context);

        Task Salvar(Bloco bloco, WorkContext context);

        Task Remover(Bloco bloco, WorkContext context);
    }
}
