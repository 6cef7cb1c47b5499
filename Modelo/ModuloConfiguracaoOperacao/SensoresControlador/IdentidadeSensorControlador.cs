using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a SensorControlador: the Controlador it belongs to and the sensor event it reads.</summary>
    public sealed record IdentidadeSensorControlador(IdentidadeControlador Controlador, IdentidadeEventoSensor EventoSensor);
}
