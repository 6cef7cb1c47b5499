namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Dados
{
    /// <summary>
    /// The number of records that refer to a tactical contract.
    /// </summary>
    public sealed class SomaReferenciasContratoTatico
    {
        public SomaReferenciasContratoTatico(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
