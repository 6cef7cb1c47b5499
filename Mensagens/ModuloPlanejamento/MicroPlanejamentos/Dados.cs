
/*
 * Immutable answer to ObterSomaReferenciasMicroPlanejamento, holding one long Total set by its
 * constructor.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Dados
{
    public sealed class SomaReferenciasMicroPlanejamento
    {
        public SomaReferenciasMicroPlanejamento(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
