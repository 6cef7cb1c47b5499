using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Eventos
{
    /// <summary>Tells that no vehicle checklist item has the identity.</summary>
    public sealed class ItemChecklistVeiculoNaoEncontrado : EventMessage
    {
        public ItemChecklistVeiculoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that the name is already held by a vehicle checklist item.</summary>
    public sealed class NomeItemChecklistVeiculoJaExiste : EventMessage
    {
        public NomeItemChecklistVeiculoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Tells that a vehicle checklist item was renamed.</summary>
    public sealed class NomeItemChecklistVeiculoAlterado : EventMessage
    {
        public NomeItemChecklistVeiculoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Tells that the identity is already held by a vehicle checklist item.</summary>
    public sealed class IdentidadeItemChecklistVeiculoJaExiste : EventMessage
    {
        public IdentidadeItemChecklistVeiculoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a vehicle checklist item was registered.</summary>
    public sealed class ItemChecklistVeiculoCadastrado : EventMessage
    {
        public ItemChecklistVeiculoCadastrado(int identidade, int checklistVeiculo, string nome)
        {
            Identidade = identidade;
            ChecklistVeiculo = checklistVeiculo;
            Nome = nome;
        }

        public int Identidade { get; }

        public int ChecklistVeiculo { get; }

        public string Nome { get; }
    }

    /// <summary>Tells that a vehicle checklist item is still referred to, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarItemChecklistVeiculoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarItemChecklistVeiculoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Tells that a vehicle checklist item was removed.</summary>
    public sealed class ItemChecklistVeiculoDescadastrado : EventMessage
    {
        public ItemChecklistVeiculoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
