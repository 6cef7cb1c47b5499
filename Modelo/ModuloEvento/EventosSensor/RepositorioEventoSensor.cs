using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor
{
    public interface RepositorioEventoSensor : RepositorioInicializavel
    {
        Task<bool> Existe(IdentidadeEventoSensor identidade, CancellationToken cancellationToken);
    }
}
