/*
 * Offers Restaurar, Adicionar and Remover only: no CriarNovaIdentidade, as the key is built from
 * two existing identities, and no Salvar, as FrotaAtividade has no changeable state.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoFrotaAtividade
{
    public interface RepositorioFrotaAtividade
    {
        Task<FrotaAtividade> Restaurar(IdentidadeFrotaAtividade identidade, CancellationToken cancellationToken);

        Task Adicionar(FrotaAtividade frotaAtividade, WorkContext context);

        Task Remover(FrotaAtividade frotaAtividade, WorkContext context);
    }
}
