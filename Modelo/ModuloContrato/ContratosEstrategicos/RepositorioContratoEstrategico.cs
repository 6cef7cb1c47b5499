/*
 * Declares the storage contract for strategic contracts, keyed by the pair of planning and
 * activity type, with cancellable existence, name and restore lookups and writes that go through a
 * WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico
{
    /// <summary>The stored strategic contracts.</summary>
    public interface RepositorioContratoEstrategico : RepositorioInicializavel
    {
        /// <summary>
        /// The identity passed here is built by the caller from a planning and an activity type
        /// rather than reserved from the repository.
        /// </summary>
        Task<bool> Existe(IdentidadeContratoEstrategico identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>The contract, or null when there is none with that identity.</summary>
        Task<ContratoEstrategico> Restaurar(IdentidadeContratoEstrategico identidade, CancellationToken cancellationToken);

        Task Adicionar(ContratoEstrategico contratoEstrategico, WorkContext context);

        Task Salvar(ContratoEstrategico contratoEstrategico, WorkContext context);

        Task Remover(ContratoEstrategico contratoEstrategico, WorkContext context);
    }
}
