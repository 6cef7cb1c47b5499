/*
 * Holds the count that ObterSomaReferenciasDispositivo returns, as a read-only long.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Dados
{
    public sealed class SomaReferenciasDispositivo
    {
        public SomaReferenciasDispositivo(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
