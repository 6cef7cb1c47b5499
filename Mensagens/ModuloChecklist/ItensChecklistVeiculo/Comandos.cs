using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo
{
    /// <summary>Asks to rename a vehicle checklist item.</summary>
    public sealed class AlterarNomeItemChecklistVeiculo : Command
    {
        public AlterarNomeItemChecklistVeiculo(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register a vehicle checklist item under a new identity.</summary>
    public sealed class CadastrarItemChecklistVeiculo : Command
    {
        public CadastrarItemChecklistVeiculo(int checklistVeiculo, string nome)
        {
            ChecklistVeiculo = checklistVeiculo;
            Nome = nome;
        }

        public int ChecklistVeiculo { get; }

        public string Nome { get; }
    }

    /// <summary>Asks to register a vehicle checklist item under the identity given.</summary>
    public sealed class CadastrarItemChecklistVeiculoComIdentidade : Command
    {
        public CadastrarItemChecklistVeiculoComIdentidade(int identidade, int checklistVeiculo, string nome)
        {
            Identidade = identidade;
            ChecklistVeiculo = checklistVeiculo;
            Nome = nome;
        }

        public int Identidade { get; }

        public int ChecklistVeiculo { get; }

        public string Nome { get; }
    }

    /// <summary>Asks to remove a vehicle checklist item.</summary>
    public sealed class DescadastrarItemChecklistVeiculo : Command
    {
        public DescadastrarItemChecklistVeiculo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to a vehicle checklist item.</summary>
    public sealed class ObterSomaReferenciasItemChecklistVeiculo : Query<SomaReferenciasItemChecklistVeiculo>
    {
        public ObterSomaReferenciasItemChecklistVeiculo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
