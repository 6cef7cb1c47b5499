
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Dados
{
    /// <summary>The number of records that refer to an implement checklist item.</summary>
    public sealed class SomaReferenciasItemChecklistImplemento
    {
        public SomaReferenciasItemChecklistImplemento(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
