namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Dados
{
    /// <summary>
    /// How many stored records refer to a role.
    /// </summary>
    public sealed class SomaReferenciasCargo
    {
        public SomaReferenciasCargo(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
