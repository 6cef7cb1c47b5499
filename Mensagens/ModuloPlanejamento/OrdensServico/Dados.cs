
/*
 * Immutable answer to ObterSomaReferenciasOrdemServico, holding one long Total that its
 * constructor sets.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Dados
{
    public sealed class SomaReferenciasOrdemServico
    {
        public SomaReferenciasOrdemServico(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
