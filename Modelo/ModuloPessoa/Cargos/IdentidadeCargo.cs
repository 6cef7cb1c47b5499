namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo
{
    /// <summary>Identifies a role.</summary>
    public sealed record IdentidadeCargo(int Valor);
}
