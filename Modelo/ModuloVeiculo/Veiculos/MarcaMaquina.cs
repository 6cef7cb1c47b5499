namespace Solribex.Capacidade.Dominio.Escritorio.Modelo
{
    /// <summary>The make of a machine, as written.</summary>
    public sealed record MarcaMaquina(string Valor);
}
