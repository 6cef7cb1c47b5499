/*
 * Defines three immutable command messages that register, rename and remove an application
 * product, each holding its constructor arguments in get-only properties.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao
{
    /// <summary>
    /// Asks to register a ProdutoAplicacao.
    /// </summary>
    public sealed class CadastrarProdutoAplicacao : Command
    {
        /// <summary>
        /// ProdutoAplicacaoCadastrado reports IdentidadeConfiguracao under the name
        /// ConfiguracaoOperacao and takes (identidade, configuracaoOperacao, nome), not this (nome,
        /// identidadeConfiguracao) order.
        /// </summary>
        public CadastrarProdutoAplicacao(string nome, int identidadeConfiguracao)
        {
            Nome = nome;
            IdentidadeConfiguracao = identidadeConfiguracao;
        }

        public string Nome { get; }

        public int IdentidadeConfiguracao { get; }
    }

    /// <summary>
    /// Asks to rename a ProdutoAplicacao.
    /// </summary>
    public sealed class AlterarNomeProdutoAplicacao : Command
    {
        public AlterarNomeProdutoAplicacao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to remove a ProdutoAplicacao.
    /// </summary>
    public sealed class DescadastrarProdutoAplicacao : Command
    {
        public DescadastrarProdutoAplicacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
