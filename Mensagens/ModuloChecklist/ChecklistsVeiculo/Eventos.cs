using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos
{
    /// <summary>Tells that no vehicle checklist has the identity.</summary>
    public sealed class ChecklistVeiculoNaoEncontrado : EventMessage
    {
        public ChecklistVeiculoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by a vehicle checklist.</summary>
    public sealed class NomeChecklistVeiculoJaExiste : EventMessage
    {
        public NomeChecklistVeiculoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that a vehicle checklist was renamed.</summary>
    public sealed class NomeChecklistVeiculoAlterado : EventMessage
    {
        public NomeChecklistVeiculoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by a vehicle checklist.</summary>
    public sealed class IdentidadeChecklistVeiculoJaExiste : EventMessage
    {
        public IdentidadeChecklistVeiculoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a vehicle checklist was registered.</summary>
    public sealed class ChecklistVeiculoCadastrado : EventMessage
    {
        public ChecklistVeiculoCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>Tells that a vehicle checklist is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarChecklistVeiculoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarChecklistVeiculoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a vehicle checklist was removed.</summary>
    public sealed class ChecklistVeiculoDescadastrado : EventMessage
    {
        public ChecklistVeiculoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
