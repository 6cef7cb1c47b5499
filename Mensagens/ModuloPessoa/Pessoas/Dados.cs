namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados
{
    public enum NivelAcesso
    {
        Operador,
        Gestor,
        Administrador
    }

    public sealed class SomaReferenciasPessoa
    {
        public SomaReferenciasPessoa(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
