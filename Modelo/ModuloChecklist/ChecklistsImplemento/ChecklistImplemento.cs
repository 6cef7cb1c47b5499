using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento
{
    /// <summary>A named checklist that implement types refer to.</summary>
    public sealed class ChecklistImplemento
    {
        public ChecklistImplemento(IdentidadeChecklistImplemento identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeChecklistImplemento Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Gives the implement checklist another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
