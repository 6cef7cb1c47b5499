namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Dados
{
    /// <summary>How many records refer to a maintenance event type.</summary>
    public sealed class SomaReferenciasTipoEventoManutencao
    {
        public SomaReferenciasTipoEventoManutencao(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
