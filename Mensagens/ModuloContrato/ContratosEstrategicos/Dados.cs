namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Dados
{
    /// <summary>
    /// The number of records that refer to a strategic contract.
    /// </summary>
    public sealed class SomaReferenciasContratoEstrategico
    {
        public SomaReferenciasContratoEstrategico(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
