namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Dados
{
    /// <summary>How many records refer to an expense event type.</summary>
    public sealed class SomaReferenciasTipoEventoGasto
    {
        public SomaReferenciasTipoEventoGasto(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
