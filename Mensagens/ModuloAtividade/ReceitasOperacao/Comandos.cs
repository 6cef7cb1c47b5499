/*
 * Commands that link or unlink a receita and an operação. Each names the link only by two int
 * identities, Receita then Operacao, in that constructor order.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao
{
    public sealed class CadastrarReceitaOperacao : Command
    {
        public CadastrarReceitaOperacao(int receita, int operacao)
        {
            Receita = receita;
            Operacao = operacao;
        }

        public int Receita { get; }

        public int Operacao { get; }
    }

    /// <summary>
    /// Names the link by the same pair, since the link has no identity of its own.
    /// </summary>
    public sealed class DescadastrarReceitaOperacao : Command
    {
        public DescadastrarReceitaOperacao(int receita, int operacao)
        {
            Receita = receita;
            Operacao = operacao;
        }

        public int Receita { get; }

        public int Operacao { get; }
    }
}
