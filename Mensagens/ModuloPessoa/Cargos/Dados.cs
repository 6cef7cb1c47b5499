namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Dados
{
    public sealed class SomaReferenciasCargo
    {
        public SomaReferenciasCargo(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
