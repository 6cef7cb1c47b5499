/*
 * Declares the storage contract for ProdutoAplicacao: reserving identities, existence and name
 * lookups, and restoring by identity, all cancellable. Add, save and remove take a WorkContext in
 * place of a token.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao
{
    public interface RepositorioProdutoAplicacao : RepositorioInicializavel
    {
        Task<IdentidadeProdutoAplicacao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeProdutoAplicacao identidade, CancellationToken cancellationToken);

        Task<ProdutoAplicacao> Restaurar(IdentidadeProdutoAplicacao identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Only the name is passed, with no owning configuration to narrow the check.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(ProdutoAplicacao produtoAplicacao, WorkContext context);

        Task Salvar(ProdutoAplicacao produtoAplicacao, WorkContext context);

        Task Remover(ProdutoAplicacao produtoAplicacao, WorkContext context);
    }
}
