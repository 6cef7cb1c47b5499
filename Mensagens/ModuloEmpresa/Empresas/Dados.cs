namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Dados
{
    /// <summary>
    /// How many stored records refer to a company.
    /// </summary>
    public sealed class SomaReferenciasEmpresa
    {
        public SomaReferenciasEmpresa(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
