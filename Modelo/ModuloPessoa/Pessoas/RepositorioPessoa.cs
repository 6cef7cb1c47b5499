using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa
{
    public interface RepositorioPessoa : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadePessoa identidade, CancellationToken cancellationToken);
    }
}
