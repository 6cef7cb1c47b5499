/*
 * Persistence contract for Operacao. CriarNovaIdentidade supplies the key that the Operacao
 * constructor requires, Existe and NomeExiste look up by key and by name, and Restaurar loads one.
 * Reads take a CancellationToken, while Adicionar, Salvar and Remover take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao
{
    public interface RepositorioOperacao
    {
        Task<IdentidadeOperacao> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeOperacao identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Operacao> Restaurar(IdentidadeOperacao identidade, CancellationToken cancellationToken);

        Task Adicionar(Operacao operacao, WorkContext context);

        Task Salvar(Operacao operacao, WorkContext context);

        Task Remover(Operacao operacao, WorkContext context);
    }
}
