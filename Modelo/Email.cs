namespace Solribex.Capacidade.Dominio.Escritorio.Modelo
{
    /// <summary>An e-mail address, kept as written.</summary>
    public sealed record Email(string Address);
}
