namespace Solribex.Capacidade.Dominio.Escritorio.Modelo
{
    /// <summary>The model of a machine, as written.</summary>
    public sealed record ModeloMaquina(string Valor);
}
