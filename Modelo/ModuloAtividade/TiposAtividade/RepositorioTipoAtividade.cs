using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade
{
    /// <summary>The stored activity types.</summary>
    public interface RepositorioTipoAtividade : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeTipoAtividade identidade, CancellationToken cancellationToken);
    }
}
