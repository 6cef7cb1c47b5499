namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados
{
    /// <summary>
    /// Whether a work front may plan.
    /// </summary>
    public enum PermissaoPlanejamento
    {
        Negada,
        Permitida
    }

    /// <summary>
    /// Whether a work front may view planning.
    /// </summary>
    public enum PermissaoVisualizacaoPlanejamento
    {
        Negada,
        Permitida
    }

    /// <summary>
    /// How many stored records refer to a work front.
    /// </summary>
    public sealed class SomaReferenciasFrenteTrabalho
    {
        public SomaReferenciasFrenteTrabalho(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
