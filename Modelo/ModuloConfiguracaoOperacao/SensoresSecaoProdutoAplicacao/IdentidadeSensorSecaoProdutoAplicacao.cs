using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a SensorSecaoProdutoAplicacao: the SecaoProdutoAplicacao it belongs to and the sensor event it reads.</summary>
    public sealed record IdentidadeSensorSecaoProdutoAplicacao(IdentidadeSecaoProdutoAplicacao SecaoProdutoAplicacao, IdentidadeEventoSensor EventoSensor);
}
