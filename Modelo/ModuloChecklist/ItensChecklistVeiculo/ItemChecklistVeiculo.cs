using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo
{
    /// <summary>One item of a vehicle checklist, named, under the checklist it belongs to.</summary>
    public sealed class ItemChecklistVeiculo
    {
        public ItemChecklistVeiculo(IdentidadeItemChecklistVeiculo identidade, IdentidadeChecklistVeiculo checklistVeiculo, NomeEntidade nome)
        {
            Identidade = identidade;
            IdentidadeChecklistVeiculo = checklistVeiculo;
            Nome = nome;
        }

        public IdentidadeItemChecklistVeiculo Identidade { get; }

        public IdentidadeChecklistVeiculo IdentidadeChecklistVeiculo { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Gives the vehicle checklist item another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
