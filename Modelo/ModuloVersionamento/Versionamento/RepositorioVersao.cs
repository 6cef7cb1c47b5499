/*
 * Declares a version store that holds one record: Restaurar takes no key, and writes take a
 * WorkContext rather than a token.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVersionamento.AgregadoVersao
{
    public interface RepositorioVersao
    {
        Task<Versao> Restaurar(CancellationToken cancellationToken);

        Task Adicionar(Versao versao, WorkContext context);

        Task Salvar(Versao versao, WorkContext context);
    }
}
