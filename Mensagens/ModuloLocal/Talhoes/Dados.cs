namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Dados
{
    /// <summary>
    /// How many records refer to a field.
    /// </summary>
    public sealed class SomaReferenciasTalhao
    {
        public SomaReferenciasTalhao(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
