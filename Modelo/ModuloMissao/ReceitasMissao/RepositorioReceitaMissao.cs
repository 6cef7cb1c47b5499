using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao
{
    /// <summary>The stored recipes of missions.</summary>
    public interface RepositorioReceitaMissao : RepositorioInicializavel
    {
        /// <summary>The recipe tie, or null when there is none with that identity.</summary>
        Task<ReceitaMissao> Restaurar(IdentidadeReceitaMissao identidade, CancellationToken cancellationToken);

        Task Adicionar(ReceitaMissao receitaMissao, WorkContext context);

        Task Salvar(ReceitaMissao receitaMissao, WorkContext context);

        Task Remover(ReceitaMissao receitaMissao, WorkContext context);
    }
}
