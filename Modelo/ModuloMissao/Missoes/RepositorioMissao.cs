/*
 * Contract for storing missions: queries take a cancellation token, while Adicionar, Salvar and
 * Remover take a WorkContext, so writes run inside a unit of work.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao
{
    /// <summary>The stored missions.</summary>
    public interface RepositorioMissao : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeMissao identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Takes only the name, with no identity to exclude, so it cannot tell which mission holds
        /// it.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>The mission, or null when there is none with that identity.</summary>
        Task<Missao> Restaurar(IdentidadeMissao identidade, CancellationToken cancellationToken);

        Task Adicionar(Missao missao, WorkContext context);

        Task Salvar(Missao missao, WorkContext context);

        Task Remover(Missao missao, WorkContext context);
    }
}
