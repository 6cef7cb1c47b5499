/*
 * Declares the storage contract for SensorConfiguracaoOperacao: restore one by identity, check a
 * name, and add, save or remove within a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorConfiguracaoOperacao
{
    public interface RepositorioSensorConfiguracaoOperacao : RepositorioInicializavel
    {
        /// <summary>
        /// The identity is a record of the ConfiguracaoOperacao and the sensor event, so the caller
        /// can build it directly, and records compare both parts by value.
        /// </summary>
        Task<SensorConfiguracaoOperacao> Restaurar(IdentidadeSensorConfiguracaoOperacao identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(SensorConfiguracaoOperacao sensorConfiguracaoOperacao, WorkContext context);

        Task Salvar(SensorConfiguracaoOperacao sensorConfiguracaoOperacao, WorkContext context);

        Task Remover(SensorConfiguracaoOperacao sensorConfiguracaoOperacao, WorkContext context);
    }
}
