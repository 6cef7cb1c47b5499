using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a SensorProdutoAplicacao: the ProdutoAplicacao it belongs to and the sensor event it reads.</summary>
    public sealed record IdentidadeSensorProdutoAplicacao(IdentidadeProdutoAplicacao ProdutoAplicacao, IdentidadeEventoSensor EventoSensor);
}
