namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    /// <summary>Identifies an operation.</summary>
    public sealed record IdentidadeOperacao(int Valor);
}
