using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento
{
    /// <summary>One item of an implement checklist, named, under the checklist it belongs to.</summary>
    public sealed class ItemChecklistImplemento
    {
        public ItemChecklistImplemento(IdentidadeItemChecklistImplemento identidade, IdentidadeChecklistImplemento checklistImplemento, NomeEntidade nome)
        {
            Identidade = identidade;
            IdentidadeChecklistImplemento = checklistImplemento;
            Nome = nome;
        }

        public IdentidadeItemChecklistImplemento Identidade { get; }

        public IdentidadeChecklistImplemento IdentidadeChecklistImplemento { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Gives the implement checklist item another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
