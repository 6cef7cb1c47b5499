namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist
{
    public sealed record IdentidadeChecklistImplemento(int Valor);
}
