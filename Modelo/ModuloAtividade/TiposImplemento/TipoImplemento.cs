/*
 * A named implement type that may point to an IdentidadeChecklistImplemento. Both the name and the
 * checklist reference can change after construction. Each mutator compares the new value with the
 * current one and returns NenhumaAlteracao on a match, or stores the value and returns Vazia.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento
{
    public sealed class TipoImplemento
    {
        public TipoImplemento(IdentidadeTipoImplemento identidade, NomeEntidade nome, IdentidadeChecklistImplemento checklistImplemento)
        {
            Identidade = identidade;
            Nome = nome;
            ChecklistImplemento = checklistImplemento;
        }

        public IdentidadeTipoImplemento Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Null when the type has no checklist.</summary>
        public IdentidadeChecklistImplemento ChecklistImplemento { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Passing null detaches the checklist. Static Equals handles null, so null to null is no
        /// change; record equality also means a different instance with the same Valor is no
        /// change.
        /// </summary>
        public DomainEventCollection ReassociarChecklist(IdentidadeChecklistImplemento checklistImplemento)
        {
            if (Equals(ChecklistImplemento, checklistImplemento))
                return DomainEventCollection.NenhumaAlteracao;
            ChecklistImplemento = checklistImplemento;
            return DomainEventCollection.Vazia;
        }
    }
}
