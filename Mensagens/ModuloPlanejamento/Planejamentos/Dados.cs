
/*
 * Immutable answer to ObterSomaReferenciasPlanejamento, holding one long Total that its
 * constructor sets.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Dados
{
    public sealed class SomaReferenciasPlanejamento
    {
        public SomaReferenciasPlanejamento(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
