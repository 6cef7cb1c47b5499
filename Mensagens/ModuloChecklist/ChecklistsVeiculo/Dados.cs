
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Dados
{
    /// <summary>The number of records that refer to a vehicle checklist.</summary>
    public sealed class SomaReferenciasChecklistVeiculo
    {
        public SomaReferenciasChecklistVeiculo(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
