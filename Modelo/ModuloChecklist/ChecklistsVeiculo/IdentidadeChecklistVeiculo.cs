namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist
{
    /// <summary>The identity of a vehicle checklist.</summary>
    public sealed record IdentidadeChecklistVeiculo(int Valor);
}
