/*
 * Commands and a query for implement types. Registration and reassociation take a nullable int for
 * the checklist, so a type can be registered or reassociated with no checklist value. The identity
 * variant of registration derives from the plain one, and the query replies with
 * SomaReferenciasTipoImplemento.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento
{
    public sealed class AlterarNomeTipoImplemento : Command
    {
        public AlterarNomeTipoImplemento(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public class CadastrarTipoImplemento : Command
    {
        public CadastrarTipoImplemento(string nome, int? checklistImplemento)
        {
            Nome = nome;
            ChecklistImplemento = checklistImplemento;
        }

        public string Nome { get; }

        /// <summary>
        /// Nullable, so the command can carry no checklist value at all.
        /// </summary>
        public int? ChecklistImplemento { get; }
    }

    /// <summary>
    /// Inherits Nome and ChecklistImplemento from CadastrarTipoImplemento, so base-type tests and
    /// casts also match it; check for this type first when the chosen identity matters.
    /// </summary>
    public sealed class CadastrarTipoImplementoComIdentidade : CadastrarTipoImplemento
    {
        public CadastrarTipoImplementoComIdentidade(int identidade, string nome, int? checklistImplemento)
            : base(nome, checklistImplemento)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarTipoImplemento : Command
    {
        public DescadastrarTipoImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class ReassociarChecklistImplemento : Command
    {
        public ReassociarChecklistImplemento(int identidade, int? novoChecklistImplemento)
        {
            Identidade = identidade;
            NovoChecklistImplemento = novoChecklistImplemento;
        }

        public int Identidade { get; }

        /// <summary>
        /// May be null, so the command can carry an absent checklist as well as a new one.
        /// </summary>
        public int? NovoChecklistImplemento { get; }
    }

    public sealed class ObterSomaReferenciasTipoImplemento : Query<SomaReferenciasTipoImplemento>
    {
        public ObterSomaReferenciasTipoImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
