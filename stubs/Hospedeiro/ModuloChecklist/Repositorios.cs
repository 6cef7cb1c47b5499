// Stand-in for the host's repositories of ModuloChecklist: checklists and checklist items kept in
// the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Hospedeiro
{
    /// <summary>Also answers as RepositorioLeituraChecklistImplemento, which it extends.</summary>
    public sealed class RepositorioChecklistImplementoMemoria : RepositorioMemoria<ChecklistImplemento, IdentidadeChecklistImplemento>, RepositorioChecklistImplemento
    {
        public RepositorioChecklistImplementoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    /// <summary>Also answers as RepositorioLeituraChecklistVeiculo, which it extends.</summary>
    public sealed class RepositorioChecklistVeiculoMemoria : RepositorioMemoria<ChecklistVeiculo, IdentidadeChecklistVeiculo>, RepositorioChecklistVeiculo
    {
        public RepositorioChecklistVeiculoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    /// <summary>Also answers as RepositorioLeituraItemChecklistImplemento, which it extends.</summary>
    public sealed class RepositorioItemChecklistImplementoMemoria : RepositorioMemoria<ItemChecklistImplemento, IdentidadeItemChecklistImplemento>, RepositorioItemChecklistImplemento
    {
        public RepositorioItemChecklistImplementoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    /// <summary>Also answers as RepositorioLeituraItemChecklistVeiculo, which it extends.</summary>
    public sealed class RepositorioItemChecklistVeiculoMemoria : RepositorioMemoria<ItemChecklistVeiculo, IdentidadeItemChecklistVeiculo>, RepositorioItemChecklistVeiculo
    {
        public RepositorioItemChecklistVeiculoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
