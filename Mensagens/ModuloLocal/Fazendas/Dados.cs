namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Dados
{
    /// <summary>
    /// How many records refer to a farm.
    /// </summary>
    public sealed class SomaReferenciasFazenda
    {
        public SomaReferenciasFazenda(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
