using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao
{
    public interface RepositorioOperacao : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeOperacao identidade, CancellationToken cancellationToken);

        /// <summary>The operation, or null when there is none with that identity.</summary>
        Task<Operacao> Restaurar(IdentidadeOperacao identidade, CancellationToken cancellationToken);
    }
}
