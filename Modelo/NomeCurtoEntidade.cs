namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>The short name of an entity, compared as written.</summary>
    public sealed record NomeCurtoEntidade(string Valor)
    {
        /// <summary>No short name (null) gives null.</summary>
        public static NomeCurtoEntidade Create(string valor)
        {
            return valor == null ? null : new NomeCurtoEntidade(valor);
        }
    }
}
