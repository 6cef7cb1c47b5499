
/*
 * Immutable answer to ObterSomaReferenciasMotorista, holding one long Total set by its
 * constructor.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas.Dados
{
    public sealed class SomaReferenciasMotorista
    {
        public SomaReferenciasMotorista(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
