using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a SensorConfiguracaoOperacao: the ConfiguracaoOperacao it belongs to and the sensor event it reads.</summary>
    public sealed record IdentidadeSensorConfiguracaoOperacao(IdentidadeConfiguracaoOperacao ConfiguracaoOperacao, IdentidadeEventoSensor EventoSensor);
}
