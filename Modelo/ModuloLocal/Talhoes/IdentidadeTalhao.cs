namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal
{
    /// <summary>Identifies one field of a block.</summary>
    public sealed record IdentidadeTalhao(int Valor);
}
