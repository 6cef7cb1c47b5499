/*
 * Defines storage for companies: the repository hands out new identities, answers existence and
 * name queries, restores a company, and takes writes under the caller's WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa
{
    /// <summary>Stores the companies.</summary>
    public interface RepositorioEmpresa : RepositorioInicializavel
    {
        Task<IdentidadeEmpresa> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeEmpresa identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Empresa.AlterarNome never consults this, so a duplicate name is caught only where a
        /// caller asks here.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Empresa> Restaurar(IdentidadeEmpresa identidade, CancellationToken cancellationToken);

        Task Adicionar(Empresa empresa, WorkContext context);

        Task Salvar(Empresa empresa, WorkContext context);

        Task Remover(Empresa empresa, WorkContext context);
    }
}
