/*
 * Event messages for operations, each an EventMessage that stores its constructor arguments in
 * get-only properties. Most are keyed by an int Identidade. NomeOperacaoJaExiste carries only a
 * name, and OperacaoCadastrada also carries an IdentidadeAtividade. Refusal events (not found,
 * already exists, name taken, has subordinates) sit beside the events for changes that succeeded,
 * so a consumer tells the result by the event's type.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos
{
    public sealed class OperacaoNaoEncontrada : EventMessage
    {
        public OperacaoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class OperacaoJaExiste : EventMessage
    {
        public OperacaoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NomeOperacaoJaExiste : EventMessage
    {
        public NomeOperacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class NomeOperacaoAlterado : EventMessage
    {
        public NomeOperacaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Risco and Prevencao are both strings and sit side by side, so swapping them at a call site
    /// compiles without warning; pass them in the declared order.
    /// </summary>
    public sealed class RecomendacaoOperacaoAlterada : EventMessage
    {
        public RecomendacaoOperacaoAlterada(int identidade, string risco, string prevencao)
        {
            Identidade = identidade;
            Risco = risco;
            Prevencao = prevencao;
        }

        public int Identidade { get; }

        public string Risco { get; }

        public string Prevencao { get; }
    }

    public sealed class ResponsavelOperacaoAdicionado : EventMessage
    {
        /// <summary>
        /// Both arguments are int: the first is the operation's identity and the second the
        /// person's, and the compiler cannot catch them swapped.
        /// </summary>
        public ResponsavelOperacaoAdicionado(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class ResponsavelOperacaoRemovido : EventMessage
    {
        /// <summary>
        /// Takes its arguments in the same order as ResponsavelOperacaoAdicionado: operation
        /// identity, then person identity.
        /// </summary>
        public ResponsavelOperacaoRemovido(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class OperacaoCadastrada : EventMessage
    {
        /// <summary>
        /// Arguments go in this order: activity identity, operation identity, name, risk,
        /// prevention. The first two are both int, so OperacaoCadastrada(7, 12, ...) records
        /// operation 12 under activity 7, and reversing them still compiles.
        /// </summary>
        public OperacaoCadastrada(int identidadeAtividade, int identidade, string nome, string risco, string prevencao)
        {
            IdentidadeAtividade = identidadeAtividade;
            Identidade = identidade;
            Nome = nome;
            Risco = risco;
            Prevencao = prevencao;
        }

        public int IdentidadeAtividade { get; }

        public int Identidade { get; }

        public string Nome { get; }

        public string Risco { get; }

        public string Prevencao { get; }
    }

    /// <summary>
    /// Carries only the identity; the message does not say which subordinates blocked the removal.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarOperacaoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarOperacaoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class OperacaoDescadastrada : EventMessage
    {
        public OperacaoDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
