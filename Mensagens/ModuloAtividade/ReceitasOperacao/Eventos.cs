/*
 * Outcome events for the receita–operação link. Each carries the same two ints as the commands,
 * Receita then Operacao, so an event can be matched to the command that caused it by comparing
 * both fields.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao.Eventos
{
    public sealed class ReceitaOperacaoNaoEncontrado : EventMessage
    {
        public ReceitaOperacaoNaoEncontrado(int receita, int operacao)
        {
            Receita = receita;
            Operacao = operacao;
        }

        public int Receita { get; }

        public int Operacao { get; }
    }

    /// <summary>
    /// Reports a pair that is already linked; there is no separate identity, so uniqueness is
    /// judged per pair.
    /// </summary>
    public sealed class ReceitaOperacaoJaExiste : EventMessage
    {
        public ReceitaOperacaoJaExiste(int receita, int operacao)
        {
            Receita = receita;
            Operacao = operacao;
        }

        public int Receita { get; }

        public int Operacao { get; }
    }

    public sealed class ReceitaOperacaoCadastrado : EventMessage
    {
        public ReceitaOperacaoCadastrado(int receita, int operacao)
        {
            Receita = receita;
            Operacao = operacao;
        }

        public int Receita { get; }

        public int Operacao { get; }
    }

    public sealed class ReceitaOperacaoDescadastrado : EventMessage
    {
        public ReceitaOperacaoDescadastrado(int receita, int operacao)
        {
            Receita = receita;
            Operacao = operacao;
        }

        public int Receita { get; }

        public int Operacao { get; }
    }
}
