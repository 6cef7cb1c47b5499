namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Dados
{
    /// <summary>
    /// How many records refer to a block.
    /// </summary>
    public sealed class SomaReferenciasBloco
    {
        public SomaReferenciasBloco(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
