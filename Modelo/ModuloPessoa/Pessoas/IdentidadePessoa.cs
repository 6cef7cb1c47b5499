namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa
{
    /// <summary>Identifies a person.</summary>
    public sealed record IdentidadePessoa(int Valor);
}
