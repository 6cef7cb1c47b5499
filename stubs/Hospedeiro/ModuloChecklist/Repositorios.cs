// Stand-in for the host's repositories of ModuloChecklist: one in-memory repository per repository interface.
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;

namespace Hospedeiro
{
    public sealed class RepositorioChecklistImplementoMemoria : RepositorioMemoria<ChecklistImplemento, IdentidadeChecklistImplemento>, RepositorioChecklistImplemento
    {
        public RepositorioChecklistImplementoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
