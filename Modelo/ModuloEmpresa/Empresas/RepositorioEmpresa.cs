using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa
{
    public interface RepositorioEmpresa : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeEmpresa identidade, CancellationToken cancellationToken);
    }
}
