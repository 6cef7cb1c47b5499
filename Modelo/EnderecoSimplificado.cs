namespace Solribex.Capacidade.Dominio.Escritorio.Modelo
{
    /// <summary>An address reduced to country, state and city.</summary>
    public sealed record EnderecoSimplificado
    {
        private EnderecoSimplificado(string pais, string estado, string cidade)
        {
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
        }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }

        /// <summary>The address of the given parts, or null when all three are null.</summary>
        public static EnderecoSimplificado Construir(string pais, string estado, string cidade)
        {
            if (pais == null && estado == null && cidade == null)
                return null;

            return new EnderecoSimplificado(pais, estado, cidade);
        }
    }
}
