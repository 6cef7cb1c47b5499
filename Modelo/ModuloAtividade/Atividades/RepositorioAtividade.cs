using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade
{
    public interface RepositorioAtividade : RepositorioInicializavel
    {
        /// <summary>The one asked for, or null when there is none with that identity.</summary>
        Task<Atividade> Restaurar(IdentidadeAtividade identidade, CancellationToken cancellationToken);
    }
}
