/*
 * Declares the storage contract for fields, extending RepositorioInicializavel. Identity creation,
 * existence checks by identity or name, and Restaurar are asynchronous with a cancellation token.
 * Adicionar, Salvar and Remover take a Talhao with a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao
{
    /// <summary>The stored fields.</summary>
    public interface RepositorioTalhao : RepositorioInicializavel
    {
        Task<IdentidadeTalhao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTalhao identidade, CancellationToken cancellationToken);

        /// <summary>
        /// This lookup is by name, not identity, and returns whether the name is taken.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>The field, or null when there is none with that identity.</summary>
        Task<Talhao> Restaurar(IdentidadeTalhao identidade, CancellationToken cancellationToken);

        Task Adicionar(Talhao talhao, WorkContext context);

        Task Salvar(Talhao talhao, WorkContext context);

        Task Remover(Talhao talhao, WorkContext context);
    }
}
