/*
 * Declares storage for Receita aggregates keyed by IdentidadeReceita, made initializable through
 * RepositorioInicializavel. Reads take a CancellationToken and writes a WorkContext. Its Existe
 * has the same signature as RepositorioLeituraReceita's, though neither interface extends the
 * other.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita
{
    /// <summary>Stores recipes.</summary>
    public interface RepositorioReceita : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeReceita identidade, CancellationToken cancellationToken);

        /// <summary>A copy of the stored recipe, or null when there is none.</summary>
        Task<Receita> Restaurar(IdentidadeReceita identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<IdentidadeReceita> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task Adicionar(Receita receita, WorkContext context);

        /// <summary>
        /// Takes the whole Receita, so an item list replaced by AlterarItems is handed over with
        /// the aggregate.
        /// </summary>
        Task Salvar(Receita receita, WorkContext context);

        Task Remover(Receita receita, WorkContext context);
    }
}
