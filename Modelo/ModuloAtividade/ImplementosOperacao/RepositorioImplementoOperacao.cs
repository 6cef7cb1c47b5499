/*
 * Persistence contract for ImplementoOperacao. Restaurar loads one by identity with a
 * CancellationToken, while Adicionar, Salvar and Remover take a WorkContext. It offers no identity
 * generation and no existence check.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplementoOperacao
{
    public interface RepositorioImplementoOperacao
    {
        Task<ImplementoOperacao> Restaurar(IdentidadeImplementoOperacao identidade, CancellationToken cancellationToken);

        Task Adicionar(ImplementoOperacao implementoOperacao, WorkContext context);

        Task Salvar(ImplementoOperacao implementoOperacao, WorkContext context);

        Task Remover(ImplementoOperacao implementoOperacao, WorkContext context);
    }
}
