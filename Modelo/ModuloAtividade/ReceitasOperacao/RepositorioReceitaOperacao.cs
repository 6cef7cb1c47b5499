/*
 * Persistence contract for ReceitaOperacao with no Salvar and no identity generator. The key is
 * built from its two parts and nothing else can change, so links are only added, checked, restored
 * or removed.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoReceitaOperacao
{
    public interface RepositorioReceitaOperacao
    {
        Task<bool> Existe(IdentidadeReceitaOperacao identidade, CancellationToken cancellationToken);

        Task<ReceitaOperacao> Restaurar(IdentidadeReceitaOperacao identidade, CancellationToken cancellationToken);

        Task Adicionar(ReceitaOperacao receitaOperacao, WorkContext context);

        Task Remover(ReceitaOperacao receitaOperacao, WorkContext context);
    }
}
