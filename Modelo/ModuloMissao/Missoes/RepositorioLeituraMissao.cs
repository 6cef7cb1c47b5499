using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao
{
    /// <summary>Reads the stored missions, for the records that refer to them.</summary>
    public interface RepositorioLeituraMissao : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeMissao identidade, CancellationToken cancellationToken);
    }
}
