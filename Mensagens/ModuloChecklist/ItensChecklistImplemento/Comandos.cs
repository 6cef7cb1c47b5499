using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento
{
    /// <summary>Asks to rename an implement checklist item.</summary>
    public sealed class AlterarNomeItemChecklistImplemento : Command
    {
        public AlterarNomeItemChecklistImplemento(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register an implement checklist item under a new identity.</summary>
    public sealed class CadastrarItemChecklistImplemento : Command
    {
        public CadastrarItemChecklistImplemento(int checklistImplemento, string nome)
        {
            ChecklistImplemento = checklistImplemento;
            Nome = nome;
        }

        public int ChecklistImplemento { get; }

        public string Nome { get; }
    }

    /// <summary>Asks to register an implement checklist item under the identity given.</summary>
    public sealed class CadastrarItemChecklistImplementoComIdentidade : Command
    {
        public CadastrarItemChecklistImplementoComIdentidade(int identidade, int checklistImplemento, string nome)
        {
            Identidade = identidade;
            ChecklistImplemento = checklistImplemento;
            Nome = nome;
        }

        public int Identidade { get; }

        public int ChecklistImplemento { get; }

        public string Nome { get; }
    }

    /// <summary>Asks to remove an implement checklist item.</summary>
    public sealed class DescadastrarItemChecklistImplemento : Command
    {
        public DescadastrarItemChecklistImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to an implement checklist item.</summary>
    public sealed class ObterSomaReferenciasItemChecklistImplemento : Query<SomaReferenciasItemChecklistImplemento>
    {
        public ObterSomaReferenciasItemChecklistImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
