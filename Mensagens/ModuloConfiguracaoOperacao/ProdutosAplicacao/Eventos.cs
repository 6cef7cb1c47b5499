using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao.Eventos
{
    /// <summary>
    /// Tells that a ProdutoAplicacao was registered.
    /// </summary>
    public sealed class ProdutoAplicacaoCadastrado : EventMessage
    {
        public ProdutoAplicacaoCadastrado(int identidade, int configuracaoOperacao, string nome)
        {
            Identidade = identidade;
            ConfiguracaoOperacao = configuracaoOperacao;
            Nome = nome;
        }

        public int Identidade { get; }

        public int ConfiguracaoOperacao { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a ProdutoAplicacao was removed.
    /// </summary>
    public sealed class ProdutoAplicacaoDescadastrado : EventMessage
    {
        public ProdutoAplicacaoDescadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that no ProdutoAplicacao has the identity given.
    /// </summary>
    public sealed class ProdutoAplicacaoNaoEncontrado : EventMessage
    {
        public ProdutoAplicacaoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Tells that another ProdutoAplicacao already has the name given.
    /// </summary>
    public sealed class NomeProdutoAplicacaoJaExiste : EventMessage
    {
        public NomeProdutoAplicacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a ProdutoAplicacao was renamed.
    /// </summary>
    public sealed class NomeProdutoAplicacaoAlterado : EventMessage
    {
        public NomeProdutoAplicacaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }
}
