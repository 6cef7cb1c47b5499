/*
 * Declares storage for Produto aggregates keyed by IdentidadeProduto, made initializable through
 * RepositorioInicializavel. Read methods accept a CancellationToken; the three writes take a
 * WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto
{
    /// <summary>Stores products.</summary>
    public interface RepositorioProduto : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeProduto identidade, CancellationToken cancellationToken);

        /// <summary>A copy of the stored product, or null when there is none.</summary>
        Task<Produto> Restaurar(IdentidadeProduto identidade, CancellationToken cancellationToken);

        /// <summary>
        /// The check takes a NomeEntidade only, with no product type, so the signature allows no
        /// name scope per type.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<IdentidadeProduto> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(Produto produto, WorkContext context);

        Task Salvar(Produto produto, WorkContext context);

        Task Remover(Produto produto, WorkContext context);
    }
}
