using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento
{
    /// <summary>Asks to rename an implement checklist.</summary>
    public sealed class AlterarNomeChecklistImplemento : Command
    {
        public AlterarNomeChecklistImplemento(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Asks to register an implement checklist under a new identity.</summary>
    public sealed class CadastrarChecklistImplemento : Command
    {
        public CadastrarChecklistImplemento(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Asks to register an implement checklist under the identity given.</summary>
    public sealed class CadastrarChecklistImplementoComIdentidade : Command
    {
        public CadastrarChecklistImplementoComIdentidade(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>Asks to remove an implement checklist.</summary>
    public sealed class DescadastrarChecklistImplemento : Command
    {
        public DescadastrarChecklistImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to an implement checklist.</summary>
    public sealed class ObterSomaReferenciasChecklistImplemento : Query<SomaReferenciasChecklistImplemento>
    {
        public ObterSomaReferenciasChecklistImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
