/*
 * Defines the four commands that register, rename, remove and reconfigure a SecaoProdutoAplicacao,
 * each a carrier whose get-only properties are filled once by its constructor with no checks.
 * Registration names the owning ProdutoAplicacao by its integer identity. The other three commands
 * address an existing section by its own Identidade, which the registration command does not
 * carry.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao
{
    /// <summary>
    /// Asks to register a SecaoProdutoAplicacao.
    /// </summary>
    public sealed class CadastrarSecaoProdutoAplicacao : Command
    {
        /// <summary>
        /// Arguments are stored as given: a null or empty name and negative, zero or NaN floats are
        /// kept. The three floats are positional, so swapping offsets and width still compiles;
        /// here the offsets come before the width.
        /// </summary>
        public CadastrarSecaoProdutoAplicacao(string nome, float deslocamentoX, float deslocamentoY, float largura, int identidadeProdutoAplicacao)
        {
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
            IdentidadeProdutoAplicacao = identidadeProdutoAplicacao;
        }

        public string Nome { get; }

        public float DeslocamentoX { get; }

        public float DeslocamentoY { get; }

        public float Largura { get; }

        public int IdentidadeProdutoAplicacao { get; }
    }

    /// <summary>
    /// Asks to rename a SecaoProdutoAplicacao.
    /// </summary>
    public sealed class AlterarNomeSecaoProdutoAplicacao : Command
    {
        public AlterarNomeSecaoProdutoAplicacao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to remove a SecaoProdutoAplicacao.
    /// </summary>
    public sealed class DescadastrarSecaoProdutoAplicacao : Command
    {
        public DescadastrarSecaoProdutoAplicacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Asks to change the width and offsets of a SecaoProdutoAplicacao.
    /// </summary>
    public sealed class AlterarConfiguracaoSecaoProdutoAplicacao : Command
    {
        /// <summary>
        /// Width comes first here, before the offsets, which is the reverse of the registration
        /// command's order. All three are float, so the compiler does not catch them being mixed
        /// up.
        /// </summary>
        public AlterarConfiguracaoSecaoProdutoAplicacao(int identidade, float novaLargura, float novoDeslocamentoX, float novoDeslocamentoY)
        {
            Identidade = identidade;
            NovaLargura = novaLargura;
            NovoDeslocamentoX = novoDeslocamentoX;
            NovoDeslocamentoY = novoDeslocamentoY;
        }

        public int Identidade { get; }

        public float NovaLargura { get; }

        public float NovoDeslocamentoX { get; }

        public float NovoDeslocamentoY { get; }
    }
}
