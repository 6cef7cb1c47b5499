namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa
{
    /// <summary>Identifies one person.</summary>
    public sealed record IdentidadePessoa(int Valor);
}
