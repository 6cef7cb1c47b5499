namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa
{
    /// <summary>Identifies a company.</summary>
    public sealed record IdentidadeEmpresa(int Valor);
}
