namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist
{
    /// <summary>The identity of an implement checklist item.</summary>
    public sealed record IdentidadeItemChecklistImplemento(int Valor);
}
