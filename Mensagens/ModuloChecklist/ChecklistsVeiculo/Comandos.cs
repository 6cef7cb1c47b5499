using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo
{
    /// <summary>Asks to rename a vehicle checklist.</summary>
    public sealed class AlterarNomeChecklistVeiculo : Command
    {
        public AlterarNomeChecklistVeiculo(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register a vehicle checklist under a new identity.</summary>
    public sealed class CadastrarChecklistVeiculo : Command
    {
        public CadastrarChecklistVeiculo(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Asks to register a vehicle checklist under the identity given.</summary>
    public sealed class CadastrarChecklistVeiculoComIdentidade : Command
    {
        public CadastrarChecklistVeiculoComIdentidade(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>Asks to remove a vehicle checklist.</summary>
    public sealed class DescadastrarChecklistVeiculo : Command
    {
        public DescadastrarChecklistVeiculo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to a vehicle checklist.</summary>
    public sealed class ObterSomaReferenciasChecklistVeiculo : Query<SomaReferenciasChecklistVeiculo>
    {
        public ObterSomaReferenciasChecklistVeiculo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
