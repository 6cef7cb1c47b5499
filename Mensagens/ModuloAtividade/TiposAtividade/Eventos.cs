/*
 * Outcome events for activity types, matching the commands. A refusal raises a not-found,
 * duplicate-identity, duplicate-name or has-subordinates event; a success raises a renamed,
 * registered or removed event. Every event is keyed on the int Identidade except
 * NomeTipoAtividadeJaExiste, which holds only the clashing name.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos
{
    public sealed class TipoAtividadeNaoEncontrada : EventMessage
    {
        public TipoAtividadeNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class TipoAtividadeJaExiste : EventMessage
    {
        public TipoAtividadeJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Holds only the clashing name, not the identity of the type that already uses it.
    /// </summary>
    public sealed class NomeTipoAtividadeJaExiste : EventMessage
    {
        public NomeTipoAtividadeJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class NomeTipoAtividadeAlterado : EventMessage
    {
        public NomeTipoAtividadeAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class TipoAtividadeCadastrada : EventMessage
    {
        public TipoAtividadeCadastrada(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Carries only the identity; the reference count is not included, and
    /// ObterSomaReferenciasTipoAtividade is the message that asks for it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarTipoAtividadeComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoAtividadeComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class TipoAtividadeDescadastrada : EventMessage
    {
        public TipoAtividadeDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
