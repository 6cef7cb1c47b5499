/*
 * The reply to ObterSomaReferenciasTipoImplemento; a long Total holds counts beyond the int range.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Dados
{
    public sealed class SomaReferenciasTipoImplemento
    {
        public SomaReferenciasTipoImplemento(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
