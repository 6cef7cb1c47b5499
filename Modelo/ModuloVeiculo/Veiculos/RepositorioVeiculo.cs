/*
 * Declares storage for Veiculo aggregates, made initializable through RepositorioInicializavel;
 * reads take a CancellationToken, and Adicionar, Salvar and Remover take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo
{
    public interface RepositorioVeiculo : RepositorioInicializavel
    {
        Task<IdentidadeVeiculo> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeVeiculo identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Name lookup has no company or fleet argument, so it cannot scope the check to either.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Veiculo> Restaurar(IdentidadeVeiculo identidade, CancellationToken cancellationToken);

        Task Adicionar(Veiculo veiculo, WorkContext context);

        Task Salvar(Veiculo veiculo, WorkContext context);

        Task Remover(Veiculo veiculo, WorkContext context);
    }
}
