namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa
{
    /// <summary>Identifies one company.</summary>
    public sealed record IdentidadeEmpresa(int Valor);
}
