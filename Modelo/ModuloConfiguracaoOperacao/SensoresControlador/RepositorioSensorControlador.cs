/*
 * Declares the storage contract for SensorControlador, keyed by the pair of Controlador and sensor
 * event: restore, name check, and add, save or remove within a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorControlador
{
    public interface RepositorioSensorControlador : RepositorioInicializavel
    {
        Task<SensorControlador> Restaurar(IdentidadeSensorControlador identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Only a name is passed, with no Controlador to narrow the check.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(SensorControlador sensorControlador, WorkContext context);

        Task Salvar(SensorControlador sensorControlador, WorkContext context);

        Task Remover(SensorControlador sensorControlador, WorkContext context);
    }
}
