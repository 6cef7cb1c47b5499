/*
 * The reply to ObterSomaReferenciasTipoAtividade; Total is a long, so counts above the int range
 * fit.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Dados
{
    public sealed class SomaReferenciasTipoAtividade
    {
        public SomaReferenciasTipoAtividade(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
