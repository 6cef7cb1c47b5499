
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Dados
{
    /// <summary>The number of records that refer to a vehicle checklist item.</summary>
    public sealed class SomaReferenciasItemChecklistVeiculo
    {
        public SomaReferenciasItemChecklistVeiculo(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
