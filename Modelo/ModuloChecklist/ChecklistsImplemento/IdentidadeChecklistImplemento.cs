namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist
{
    /// <summary>The identity of an implement checklist.</summary>
    public sealed record IdentidadeChecklistImplemento(int Valor);
}
