/*
 * Declares how CategoriaProduto aggregates are given identities, looked up and persisted, and
 * makes the repository a RepositorioInicializavel. Read methods accept a CancellationToken, while
 * Adicionar, Salvar and Remover take the caller's WorkContext instead.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoCategoriaProduto
{
    /// <summary>Stores product categories.</summary>
    public interface RepositorioCategoriaProduto : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeCategoriaProduto identidade, CancellationToken cancellationToken);

        /// <summary>A copy of the stored product category, or null when there is none.</summary>
        Task<CategoriaProduto> Restaurar(IdentidadeCategoriaProduto identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Looks up by NomeEntidade alone, with no identity to exclude, so a category's own current
        /// name also counts as existing.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<IdentidadeCategoriaProduto> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(CategoriaProduto categoriaProduto, WorkContext context);

        Task Salvar(CategoriaProduto categoriaProduto, WorkContext context);

        Task Remover(CategoriaProduto categoriaProduto, WorkContext context);
    }
}
