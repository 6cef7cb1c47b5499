namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados
{
    public enum PermissaoPlanejamento
    {
        Negada,
        Permitida
    }

    public enum PermissaoVisualizacaoPlanejamento
    {
        Negada,
        Permitida
    }

    public sealed class SomaReferenciasFrenteTrabalho
    {
        public SomaReferenciasFrenteTrabalho(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
