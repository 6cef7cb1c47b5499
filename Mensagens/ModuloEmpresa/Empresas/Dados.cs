namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Dados
{
    public sealed class SomaReferenciasEmpresa
    {
        public SomaReferenciasEmpresa(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
