namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Dados
{
    /// <summary>
    /// The number of records that refer to a mission.
    /// </summary>
    public sealed class SomaReferenciasMissao
    {
        public SomaReferenciasMissao(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
