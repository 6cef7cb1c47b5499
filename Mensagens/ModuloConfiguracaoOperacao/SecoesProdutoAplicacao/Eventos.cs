/*
 * Declares the events that report the outcome of section commands: successful registration,
 * removal, rename and reconfiguration, plus the two refusals for an unknown identity and a name
 * already taken. Each is an EventMessage whose get-only properties are copied from its constructor
 * arguments without validation. The registered and removed events share one field set and one
 * constructor order: identity and owning ProdutoAplicacao first, then name, offsets and width. A
 * handler can therefore read either event the same way.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao.Eventos
{
    /// <summary>
    /// Tells that a SecaoProdutoAplicacao was registered.
    /// </summary>
    public sealed class SecaoProdutoAplicacaoCadastrada : EventMessage
    {
        /// <summary>
        /// Unlike the registration command, which puts the product identity last and has no section
        /// identity, this constructor starts with the section's Identidade followed by the
        /// ProdutoAplicacao identity.
        /// </summary>
        public SecaoProdutoAplicacaoCadastrada(int identidade, int produtoAplicacao, string nome, float deslocamentoX, float deslocamentoY, float largura)
        {
            Identidade = identidade;
            ProdutoAplicacao = produtoAplicacao;
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
        }

        public int Identidade { get; }

        public int ProdutoAplicacao { get; }

        public string Nome { get; }

        public float DeslocamentoX { get; }

        public float DeslocamentoY { get; }

        public float Largura { get; }
    }

    /// <summary>
    /// Tells that a SecaoProdutoAplicacao was removed.
    /// </summary>
    public sealed class SecaoProdutoAplicacaoDescadastrada : EventMessage
    {
        /// <summary>
        /// Carries the removed section's whole state, not just its identity, so the values it had
        /// can still be read from this event once it is gone.
        /// </summary>
        public SecaoProdutoAplicacaoDescadastrada(int identidade, int produtoAplicacao, string nome, float deslocamentoX, float deslocamentoY, float largura)
        {
            Identidade = identidade;
            ProdutoAplicacao = produtoAplicacao;
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
        }

        public int Identidade { get; }

        public int ProdutoAplicacao { get; }

        public string Nome { get; }

        public float DeslocamentoX { get; }

        public float DeslocamentoY { get; }

        public float Largura { get; }
    }

    /// <summary>
    /// Tells that no SecaoProdutoAplicacao has the identity given.
    /// </summary>
    public sealed class SecaoProdutoAplicacaoNaoEncontrada : EventMessage
    {
        /// <summary>
        /// Holds the single Identidade that matched no section, the same value the rename, remove
        /// and reconfigure commands carry.
        /// </summary>
        public SecaoProdutoAplicacaoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Tells that another SecaoProdutoAplicacao already has the name given.
    /// </summary>
    public sealed class NomeSecaoProdutoAplicacaoJaExiste : EventMessage
    {
        /// <summary>
        /// Holds only the conflicting name, with no section or product identity, so a handler
        /// cannot tell from this message which section was being registered or renamed.
        /// </summary>
        public NomeSecaoProdutoAplicacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a SecaoProdutoAplicacao was renamed.
    /// </summary>
    public sealed class NomeSecaoProdutoAplicacaoAlterado : EventMessage
    {
        public NomeSecaoProdutoAplicacaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Tells that the width and offsets of a SecaoProdutoAplicacao were changed.
    /// </summary>
    public sealed class ConfiguracaoSecaoProdutoAplicacaoAlterado : EventMessage
    {
        /// <summary>
        /// Argument order is width, then X offset, then Y offset, matching the reconfiguration
        /// command rather than the registered event.
        /// </summary>
        public ConfiguracaoSecaoProdutoAplicacaoAlterado(int identidade, float novaLargura, float novoDeslocamentoX, float novoDeslocamentoY)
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
