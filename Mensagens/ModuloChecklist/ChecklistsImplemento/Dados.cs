
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Dados
{
    /// <summary>The number of records that refer to an implement checklist.</summary>
    public sealed class SomaReferenciasChecklistImplemento
    {
        public SomaReferenciasChecklistImplemento(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
