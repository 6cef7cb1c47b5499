/*
 * Holds the count that ObterSomaReferenciasFrota returns, fixed once the object is built.
 */
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Dados
{
    public sealed class SomaReferenciasFrota
    {
        public SomaReferenciasFrota(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
