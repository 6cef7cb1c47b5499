namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Dados
{
    /// <summary>
    /// The number of records that refer to a operational contract.
    /// </summary>
    public sealed class SomaReferenciasContratoOperacional
    {
        public SomaReferenciasContratoOperacional(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
