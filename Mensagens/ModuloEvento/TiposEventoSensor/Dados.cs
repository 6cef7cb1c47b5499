namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Dados
{
    /// <summary>How many records refer to a sensor event type.</summary>
    public sealed class SomaReferenciasTipoEventoSensor
    {
        public SomaReferenciasTipoEventoSensor(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
