namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    /// <summary>The risk an operation carries and the instructions that prevent it.</summary>
    public sealed record PrevencaoDeRisco(string DescricaoRisco, string InstrucoesPrevencao)
    {
        /// <summary>Null when the request carries no recommendation: neither a risk nor a prevention.</summary>
        public static PrevencaoDeRisco Construir(string descricaoRisco, string instrucoesPrevencao)
        {
            if (descricaoRisco == null && instrucoesPrevencao == null)
                return null;
            return new PrevencaoDeRisco(descricaoRisco, instrucoesPrevencao);
        }
    }
}
