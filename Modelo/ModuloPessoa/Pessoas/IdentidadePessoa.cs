namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa
{
    /// <summary>The identity of a person.</summary>
    public sealed record IdentidadePessoa(int Valor);
}
