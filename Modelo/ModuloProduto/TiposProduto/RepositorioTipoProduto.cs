/*
 * Declares storage for TipoProduto aggregates keyed by IdentidadeTipoProduto, made initializable
 * through RepositorioInicializavel. Read methods accept a CancellationToken, while Adicionar,
 * Salvar and Remover take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoTipoProduto
{
    /// <summary>Stores product types.</summary>
    public interface RepositorioTipoProduto : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeTipoProduto identidade, CancellationToken cancellationToken);

        /// <summary>A copy of the stored product type, or null when there is none.</summary>
        Task<TipoProduto> Restaurar(IdentidadeTipoProduto identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Name lookup ignores the product category, since only a NomeEntidade is passed, so types
        /// in different categories are checked against one another.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<IdentidadeTipoProduto> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(TipoProduto tipoProduto, WorkContext context);

        Task Salvar(TipoProduto tipoProduto, WorkContext context);

        Task Remover(TipoProduto tipoProduto, WorkContext context);
    }
}
