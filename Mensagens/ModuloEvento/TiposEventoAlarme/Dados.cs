namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme.Dados
{
    /// <summary>How many records refer to an alarm event type.</summary>
    public sealed class SomaReferenciasTipoEventoAlarme
    {
        public SomaReferenciasTipoEventoAlarme(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
