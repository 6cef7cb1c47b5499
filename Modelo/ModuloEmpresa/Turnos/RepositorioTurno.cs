/*
 * Defines storage for shifts: it creates identities, answers existence and name queries, restores
 * a shift, and adds, saves or removes one under the caller's WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno
{
    /// <summary>Stores the shifts.</summary>
    public interface RepositorioTurno : RepositorioInicializavel
    {
        Task<IdentidadeTurno> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTurno identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Turno.AlterarNome never calls this, so a name is checked against stored shifts only
        /// where a caller does.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Turno> Restaurar(IdentidadeTurno identidade, CancellationToken cancellationToken);

        Task Adicionar(Turno turno, WorkContext context);

        Task Salvar(Turno turno, WorkContext context);

        Task Remover(Turno turno, WorkContext context);
    }
}
