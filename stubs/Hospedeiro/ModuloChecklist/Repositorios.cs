// Stand-in for the host's repositories of the Checklist module, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;

namespace Hospedeiro.ModuloChecklist
{
    public sealed class RepositorioChecklistVeiculoMemoria : RepositorioMemoria<ChecklistVeiculo, IdentidadeChecklistVeiculo>, RepositorioChecklistVeiculo
    {
        public RepositorioChecklistVeiculoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
