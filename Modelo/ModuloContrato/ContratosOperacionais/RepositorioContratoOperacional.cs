/*
 * Declares the store for operational contracts. The reads (existence, name in use, restore by
 * identity) take a cancellation token, while adds, saves and removals take a WorkContext instead.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional
{
    /// <summary>The stored operational contracts.</summary>
    public interface RepositorioContratoOperacional : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeContratoOperacional identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Takes only a name, with no identity to exclude, so it cannot tell a contract's own
        /// current name from a name held by another contract.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>The contract, or null when there is none with that identity.</summary>
        Task<ContratoOperacional> Restaurar(IdentidadeContratoOperacional identidade, CancellationToken cancellationToken);

        Task Adicionar(ContratoOperacional contratoOperacional, WorkContext context);

        Task Salvar(ContratoOperacional contratoOperacional, WorkContext context);

        Task Remover(ContratoOperacional contratoOperacional, WorkContext context);
    }
}
