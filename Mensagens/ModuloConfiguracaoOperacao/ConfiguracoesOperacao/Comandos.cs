/*
 * Defines three immutable command messages that register, rename and remove an operation
 * configuration. Each is a Command whose values are set once in its constructor and read through
 * get-only properties.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao
{
    /// <summary>
    /// Asks to register a ConfiguracaoOperacao.
    /// </summary>
    public sealed class CadastrarConfiguracaoOperacao : Command
    {
        /// <summary>
        /// Arguments go in as (nome, operacao), while ConfiguracaoOperacaoCadastrada takes
        /// (identidade, operacao, nome). This command carries no identity, so the identity in the
        /// registered event does not come from this message.
        /// </summary>
        public CadastrarConfiguracaoOperacao(string nome, int operacao)
        {
            Nome = nome;
            Operacao = operacao;
        }

        public string Nome { get; }

        public int Operacao { get; }
    }

    /// <summary>
    /// Asks to rename a ConfiguracaoOperacao.
    /// </summary>
    public sealed class AlterarNomeConfiguracaoOperacao : Command
    {
        public AlterarNomeConfiguracaoOperacao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to remove a ConfiguracaoOperacao.
    /// </summary>
    public sealed class DescadastrarConfiguracaoOperacao : Command
    {
        public DescadastrarConfiguracaoOperacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
