/*
 * Declares the storage contract for SecaoProdutoAplicacao: new identities, existence and name
 * checks, and restoring by identity, each cancellable; add, save and remove run within a
 * WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoProdutoAplicacao
{
    public interface RepositorioSecaoProdutoAplicacao : RepositorioInicializavel
    {
        /// <summary>
        /// A new section needs this identity first, because the SecaoProdutoAplicacao constructor
        /// takes it together with the owning product's identity.
        /// </summary>
        Task<IdentidadeSecaoProdutoAplicacao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeSecaoProdutoAplicacao identidade, CancellationToken cancellationToken);

        Task<SecaoProdutoAplicacao> Restaurar(IdentidadeSecaoProdutoAplicacao identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(SecaoProdutoAplicacao secaoProdutoAplicacao, WorkContext context);

        Task Salvar(SecaoProdutoAplicacao secaoProdutoAplicacao, WorkContext context);

        Task Remover(SecaoProdutoAplicacao secaoProdutoAplicacao, WorkContext context);
    }
}
