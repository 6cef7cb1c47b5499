/*
 * RepositorioAtividade only declares storage for Atividade. Reads such as Existe, NomeExiste and
 * Restaurar take a CancellationToken, and the writes Adicionar, Salvar and Remover take a
 * WorkContext instead. CriarNovaIdentidade hands out the IdentidadeAtividade a new Atividade is
 * built with.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade
{
    public interface RepositorioAtividade
    {
        Task<IdentidadeAtividade> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeAtividade identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Atividade> Restaurar(IdentidadeAtividade identidade, CancellationToken cancellationToken);

        Task Adicionar(Atividade atividade, WorkContext context);

        Task Salvar(Atividade atividade, WorkContext context);

        Task Remover(Atividade atividade, WorkContext context);
    }
}
