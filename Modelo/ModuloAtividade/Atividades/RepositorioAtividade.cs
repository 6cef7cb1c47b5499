using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade
{
    /// <summary>The stored activities.</summary>
    public interface RepositorioAtividade : RepositorioInicializavel
    {
        /// <summary>The record, or null when there is none with that identity.</summary>
        Task<Atividade> Restaurar(IdentidadeAtividade identidade, CancellationToken cancellationToken);
    }
}
