/*
 * Defines storage for tactical contracts keyed by their micro-planning and activity pair; lookups
 * take a cancellation token, while writes take the caller's WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico
{
    /// <summary>The stored tactical contracts.</summary>
    public interface RepositorioContratoTatico : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeContratoTatico identidade, CancellationToken cancellationToken);

        /// <summary>
        /// ContratoTatico.AlterarNome never consults this check, so a name is tested against stored
        /// ones only when a caller calls it.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>The contract, or null when there is none with that identity.</summary>
        Task<ContratoTatico> Restaurar(IdentidadeContratoTatico identidade, CancellationToken cancellationToken);

        Task Adicionar(ContratoTatico contratoTatico, WorkContext context);

        Task Salvar(ContratoTatico contratoTatico, WorkContext context);

        Task Remover(ContratoTatico contratoTatico, WorkContext context);
    }
}
