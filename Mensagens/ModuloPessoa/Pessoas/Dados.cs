namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados
{
    /// <summary>
    /// What a person may do in the system.
    /// </summary>
    public enum NivelAcesso
    {
        Operador,
        Gestor,
        Administrador
    }

    /// <summary>
    /// How many stored records refer to a person.
    /// </summary>
    public sealed class SomaReferenciasPessoa
    {
        public SomaReferenciasPessoa(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
