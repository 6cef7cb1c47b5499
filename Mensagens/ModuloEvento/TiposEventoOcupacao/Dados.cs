namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Dados
{
    /// <summary>How many records refer to an occupancy event type.</summary>
    public sealed class SomaReferenciasTipoEventoOcupacao
    {
        public SomaReferenciasTipoEventoOcupacao(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }

    /// <summary>Classification of an occupancy event type, as messages carry it; its members are named as the domain's ClassificacaoTipoEventoOcupacao, to which handlers map it by name.</summary>
    public enum ClassificacaoTipoEventoOcupacao
    {
        Produtiva,
        Improdutiva,
        Auxiliar,
        Manutencao
    }
}
