/*
 * Reads the stored Versao; Restaurar takes no identity, only a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVersionamento.AgregadoVersao
{
    public interface RepositorioLeituraVersao
    {
        Task<Versao> Restaurar(CancellationToken cancellationToken);
    }
}
