/*
 * Contract for storing roles. CriarNovaIdentidade gives the identity a new Cargo is built with,
 * the Existe queries answer checks, and Adicionar, Salvar and Remover write within a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo
{
    /// <summary>Stores the roles.</summary>
    public interface RepositorioCargo : RepositorioInicializavel
    {
        Task<IdentidadeCargo> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeCargo identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Takes only the name, so it cannot tell which role holds it.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Cargo> Restaurar(IdentidadeCargo identidade, CancellationToken cancellationToken);

        Task Adicionar(Cargo cargo, WorkContext context);

        Task Salvar(Cargo cargo, WorkContext context);

        Task Remover(Cargo cargo, WorkContext context);
    }
}
