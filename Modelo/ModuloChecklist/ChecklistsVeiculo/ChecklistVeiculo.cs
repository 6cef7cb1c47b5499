using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo
{
    /// <summary>A named checklist that fleets refer to.</summary>
    public sealed class ChecklistVeiculo
    {
        public ChecklistVeiculo(IdentidadeChecklistVeiculo identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeChecklistVeiculo Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Gives the vehicle checklist another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
