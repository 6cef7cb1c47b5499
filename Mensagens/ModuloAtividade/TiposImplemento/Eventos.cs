/*
 * Outcome events for implement types. Refusals cover an unknown identity, a taken identity, a
 * taken name, or a type that still has subordinates. Confirmations cover a rename, a checklist
 * change, a registration and a removal. All but NomeTipoImplementoJaExiste are keyed on
 * Identidade, and the two events that carry a checklist keep it nullable, as the commands do.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos
{
    public sealed class TipoImplementoNaoEncontrado : EventMessage
    {
        public TipoImplementoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class TipoImplementoJaExiste : EventMessage
    {
        public TipoImplementoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NomeTipoImplementoJaExiste : EventMessage
    {
        public NomeTipoImplementoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class NomeTipoImplementoAlterado : EventMessage
    {
        public NomeTipoImplementoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class ChecklistImplementoReassociado : EventMessage
    {
        /// <summary>
        /// NovoChecklistImplemento may be null, just as it may be in ReassociarChecklistImplemento.
        /// </summary>
        public ChecklistImplementoReassociado(int identidade, int? novoChecklistImplemento)
        {
            Identidade = identidade;
            NovoChecklistImplemento = novoChecklistImplemento;
        }

        public int Identidade { get; }

        public int? NovoChecklistImplemento { get; }
    }

    public sealed class TipoImplementoCadastrado : EventMessage
    {
        /// <param name="tipoImplementoCadastrado">The identity of the new type: a property cannot share the class's name, so it is read as Identidade.</param>
        public TipoImplementoCadastrado(int tipoImplementoCadastrado, string nome, int? checklist)
        {
            Identidade = tipoImplementoCadastrado;
            Nome = nome;
            Checklist = checklist;
        }

        public int Identidade { get; }

        public string Nome { get; }

        /// <summary>
        /// Named Checklist here, not ChecklistImplemento as on the registration command, so code
        /// copying one into the other must map the name by hand; a null value stays null.
        /// </summary>
        public int? Checklist { get; }
    }

    /// <summary>
    /// Carries only the identity; the reference count is not included, and
    /// ObterSomaReferenciasTipoImplemento is the message that asks for it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarTipoImplementoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoImplementoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class TipoImplementoDescadastrado : EventMessage
    {
        public TipoImplementoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
