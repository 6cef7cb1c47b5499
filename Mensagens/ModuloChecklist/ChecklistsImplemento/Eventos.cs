using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos
{
    /// <summary>Tells that no implement checklist has the identity.</summary>
    public sealed class ChecklistImplementoNaoEncontrado : EventMessage
    {
        public ChecklistImplementoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by an implement checklist.</summary>
    public sealed class NomeChecklistImplementoJaExiste : EventMessage
    {
        public NomeChecklistImplementoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that an implement checklist was renamed.</summary>
    public sealed class NomeChecklistImplementoAlterado : EventMessage
    {
        public NomeChecklistImplementoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by an implement checklist.</summary>
    public sealed class IdentidadeChecklistImplementoJaExiste : EventMessage
    {
        public IdentidadeChecklistImplementoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that an implement checklist was registered.</summary>
    public sealed class ChecklistImplementoCadastrado : EventMessage
    {
        public ChecklistImplementoCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>Tells that an implement checklist is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarChecklistImplementoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarChecklistImplementoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that an implement checklist was removed.</summary>
    public sealed class ChecklistImplementoDescadastrado : EventMessage
    {
        public ChecklistImplementoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
