/*
 * Declares the events for activity records. Rejections cover an unknown identity, an identity or
 * name already taken, and a removal blocked by subordinates. Confirmations cover each change the
 * commands request. Each is an immutable EventMessage, and the confirmations repeat the values
 * that were applied.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos
{
    public sealed class AtividadeNaoEncontrada : EventMessage
    {
        public AtividadeNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class AtividadeJaExiste : EventMessage
    {
        public AtividadeJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Reports the clashing name, not an identity.
    /// </summary>
    public sealed class NomeAtividadeJaExiste : EventMessage
    {
        public NomeAtividadeJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Carries the new name only; the previous one is not included.
    /// </summary>
    public sealed class NomeAtividadeAlterado : EventMessage
    {
        public NomeAtividadeAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// NovoAplicativo is the int reference of the application the activity now belongs to.
    /// </summary>
    public sealed class AplicativoAtividadeAlterado : EventMessage
    {
        public AplicativoAtividadeAlterado(int identidade, int novoAplicativo)
        {
            Identidade = identidade;
            NovoAplicativo = novoAplicativo;
        }

        public int Identidade { get; }

        public int NovoAplicativo { get; }
    }

    /// <summary>
    /// Both fields are ints; the activity comes first and the person second, as in the matching
    /// commands.
    /// </summary>
    public sealed class ResponsavelAtividadeAdicionado : EventMessage
    {
        public ResponsavelAtividadeAdicionado(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class ResponsavelAtividadeRemovido : EventMessage
    {
        public ResponsavelAtividadeRemovido(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Constructor order is type, identity, name, application, unlike
    /// CadastrarAtividadeComIdentidade, which puts the identity first. Both leading arguments are
    /// ints, so a swap compiles silently.
    /// </summary>
    public sealed class AtividadeCadastrada : EventMessage
    {
        public AtividadeCadastrada(int identidadeTipoAtividade, int identidade, string nome, int aplicativo)
        {
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            Identidade = identidade;
            Nome = nome;
            Aplicativo = aplicativo;
        }

        public int IdentidadeTipoAtividade { get; }

        public int Identidade { get; }

        public string Nome { get; }

        public int Aplicativo { get; }
    }

    /// <summary>
    /// Carries only the identity; the subordinates that block the removal are not listed.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarAtividadeComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarAtividadeComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class AtividadeDescadastrada : EventMessage
    {
        public AtividadeDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
