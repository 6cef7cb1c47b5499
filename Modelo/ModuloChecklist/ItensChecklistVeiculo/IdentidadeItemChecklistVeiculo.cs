namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist
{
    /// <summary>The identity of a vehicle checklist item.</summary>
    public sealed record IdentidadeItemChecklistVeiculo(int Valor);
}
