/*
 * Defines storage for recipe ties of operational contracts, keyed by the recipe plus the contract
 * identity. It offers no identity generator or existence query, so a caller builds the identity
 * itself and learns that a tie is absent from a null Restaurar result. Writes take the caller's
 * WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional
{
    /// <summary>The stored recipes of operational contracts.</summary>
    public interface RepositorioReceitaContratoOperacional : RepositorioInicializavel
    {
        /// <summary>The recipe tie, or null when there is none with that identity.</summary>
        Task<ReceitaContratoOperacional> Restaurar(IdentidadeReceitaContratoOperacional identidade, CancellationToken cancellationToken);

        Task Adicionar(ReceitaContratoOperacional receitaContratoOperacional, WorkContext context);

        Task Salvar(ReceitaContratoOperacional receitaContratoOperacional, WorkContext context);

        Task Remover(ReceitaContratoOperacional receitaContratoOperacional, WorkContext context);
    }
}
