namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist
{
    public sealed record IdentidadeChecklistVeiculo(int Valor);
}
