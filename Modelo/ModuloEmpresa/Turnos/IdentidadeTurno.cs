namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa
{
    /// <summary>Identifies a shift.</summary>
    public sealed record IdentidadeTurno(int Valor);
}
