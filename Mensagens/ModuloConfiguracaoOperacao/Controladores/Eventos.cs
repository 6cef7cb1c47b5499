using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores.Eventos
{
    /// <summary>
    /// Tells that a Controlador was registered.
    /// </summary>
    public sealed class ControladorCadastrado : EventMessage
    {
        public ControladorCadastrado(int identidade, int secaoProdutoAplicacao, string nome, short numeroControlador)
        {
            Identidade = identidade;
            SecaoProdutoAplicacao = secaoProdutoAplicacao;
            Nome = nome;
            NumeroControlador = numeroControlador;
        }

        public int Identidade { get; }

        public int SecaoProdutoAplicacao { get; }

        public string Nome { get; }

        public short NumeroControlador { get; }
    }

    /// <summary>
    /// Tells that a Controlador was removed.
    /// </summary>
    public sealed class ControladorDescadastrado : EventMessage
    {
        public ControladorDescadastrado(int identidade, int secaoProdutoAplicacao, string nome, short numeroControlador)
        {
            Identidade = identidade;
            SecaoProdutoAplicacao = secaoProdutoAplicacao;
            Nome = nome;
            NumeroControlador = numeroControlador;
        }

        public int Identidade { get; }

        public int SecaoProdutoAplicacao { get; }

        public string Nome { get; }

        public short NumeroControlador { get; }
    }

    /// <summary>
    /// Tells that no Controlador has the identity given.
    /// </summary>
    public sealed class ControladorNaoEncontrado : EventMessage
    {
        public ControladorNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Tells that another Controlador already has the name given.
    /// </summary>
    public sealed class NomeControladorJaExiste : EventMessage
    {
        public NomeControladorJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a Controlador was renamed.
    /// </summary>
    public sealed class NomeControladorAlterado : EventMessage
    {
        public NomeControladorAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Tells that the number of a controller was changed.
    /// </summary>
    public sealed class NumeroControladorAlterado : EventMessage
    {
        public NumeroControladorAlterado(int identidade, short novoNumeroControlador)
        {
            Identidade = identidade;
            NovoNumeroControlador = novoNumeroControlador;
        }

        public int Identidade { get; }

        public short NovoNumeroControlador { get; }
    }
}
