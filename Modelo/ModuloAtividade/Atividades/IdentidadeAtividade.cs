namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    /// <summary>Identifies an activity.</summary>
    public sealed record IdentidadeAtividade(int Valor);
}
