using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho
{
    public interface RepositorioFrenteTrabalho : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeFrenteTrabalho identidade, CancellationToken cancellationToken);
    }
}
