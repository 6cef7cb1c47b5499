using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Eventos
{
    /// <summary>Tells that no implement checklist item has the identity.</summary>
    public sealed class ItemChecklistImplementoNaoEncontrado : EventMessage
    {
        public ItemChecklistImplementoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by an implement checklist item.</summary>
    public sealed class NomeItemChecklistImplementoJaExiste : EventMessage
    {
        public NomeItemChecklistImplementoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that an implement checklist item was renamed.</summary>
    public sealed class NomeItemChecklistImplementoAlterado : EventMessage
    {
        public NomeItemChecklistImplementoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by an implement checklist item.</summary>
    public sealed class IdentidadeItemChecklistImplementoJaExiste : EventMessage
    {
        public IdentidadeItemChecklistImplementoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that an implement checklist item was registered.</summary>
    public sealed class ItemChecklistImplementoCadastrado : EventMessage
    {
        public ItemChecklistImplementoCadastrado(int identidade, int checklistImplemento, string nome)
        {
            Identidade = identidade;
            ChecklistImplemento = checklistImplemento;
            Nome = nome;
        }

        public int Identidade { get; }

        public int ChecklistImplemento { get; }

        public string Nome { get; }
    }

    /// <summary>Tells that an implement checklist item is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarItemChecklistImplementoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarItemChecklistImplementoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that an implement checklist item was removed.</summary>
    public sealed class ItemChecklistImplementoDescadastrado : EventMessage
    {
        public ItemChecklistImplementoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
