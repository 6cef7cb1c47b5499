/*
 * Persistence contract for TipoImplementoAtividade with no identity generator or existence check;
 * its key is simply the pair of implement type and activity. Restaurar reads with a
 * CancellationToken, and the writes take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade
{
    public interface RepositorioTipoImplementoAtividade
    {
        Task<TipoImplementoAtividade> Restaurar(IdentidadeTipoImplementoAtividade identidade, CancellationToken cancellationToken);

        Task Adicionar(TipoImplementoAtividade tipoImplementoAtividade, WorkContext context);

        Task Salvar(TipoImplementoAtividade tipoImplementoAtividade, WorkContext context);

        Task Remover(TipoImplementoAtividade tipoImplementoAtividade, WorkContext context);
    }
}
