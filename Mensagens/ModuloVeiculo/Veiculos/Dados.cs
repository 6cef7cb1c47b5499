/*
 * SomaReferenciasVeiculo is a read-only result holding one long Total, which is set once by the
 * constructor.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Dados
{
    public sealed class SomaReferenciasVeiculo
    {
        public SomaReferenciasVeiculo(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
