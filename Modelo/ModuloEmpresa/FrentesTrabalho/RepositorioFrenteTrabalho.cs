/*
 * Defines storage for work fronts: new identities, existence and name queries, restoring one
 * front, and writes that run under the caller's WorkContext rather than a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho
{
    /// <summary>Stores the work fronts.</summary>
    public interface RepositorioFrenteTrabalho : RepositorioInicializavel
    {
        Task<IdentidadeFrenteTrabalho> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeFrenteTrabalho identidade, CancellationToken cancellationToken);

        /// <summary>
        /// FrenteTrabalho.AlterarNome doesn't consult this, so name clashes surface only when a
        /// caller checks here.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<FrenteTrabalho> Restaurar(IdentidadeFrenteTrabalho identidade, CancellationToken cancellationToken);

        Task Adicionar(FrenteTrabalho frenteTrabalho, WorkContext context);

        Task Salvar(FrenteTrabalho frenteTrabalho, WorkContext context);

        Task Remover(FrenteTrabalho frenteTrabalho, WorkContext context);
    }
}
