/*
 * Declares storage for Frota aggregates, made initializable through RepositorioInicializavel;
 * reads accept a CancellationToken and the three writes a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota
{
    public interface RepositorioFrota : RepositorioInicializavel
    {
        Task<IdentidadeFrota> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeFrota identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Frota> Restaurar(IdentidadeFrota identidade, CancellationToken cancellationToken);

        Task Adicionar(Frota frota, WorkContext context);

        /// <summary>
        /// Takes the whole Frota, so changes to its responsible people and checklist are handed
        /// over together with it.
        /// </summary>
        Task Salvar(Frota frota, WorkContext context);

        Task Remover(Frota frota, WorkContext context);
    }
}
