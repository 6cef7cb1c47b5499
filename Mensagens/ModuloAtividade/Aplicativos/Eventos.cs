/*
 * Declares the events that report outcomes for application records. Some are rejections: an
 * unknown identity, an identity or name already taken, or a removal blocked by subordinates. The
 * rest confirm creation, renaming and removal. Each is an immutable EventMessage that carries only
 * the identity or name needed to tell which record is meant.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Eventos
{
    public sealed class AplicativoNaoEncontrado : EventMessage
    {
        public AplicativoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class AplicativoJaExiste : EventMessage
    {
        public AplicativoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Keyed by the clashing name rather than an identity, unlike the other rejections here.
    /// </summary>
    public sealed class NomeAplicativoJaExiste : EventMessage
    {
        public NomeAplicativoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class NomeAplicativoAlterado : EventMessage
    {
        public NomeAplicativoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Carries both identity and name, enough to describe the new record without a lookup.
    /// </summary>
    public sealed class AplicativoCadastrado : EventMessage
    {
        public AplicativoCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Only the identity is reported; which subordinates block the removal is not carried.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarAplicativoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarAplicativoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class AplicativoDescadastrado : EventMessage
    {
        public AplicativoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
