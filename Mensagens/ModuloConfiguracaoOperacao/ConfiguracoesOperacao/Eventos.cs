using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao.Eventos
{
    /// <summary>
    /// Tells that a ConfiguracaoOperacao was registered.
    /// </summary>
    public sealed class ConfiguracaoOperacaoCadastrada : EventMessage
    {
        public ConfiguracaoOperacaoCadastrada(int identidade, int operacao, string nome)
        {
            Identidade = identidade;
            Operacao = operacao;
            Nome = nome;
        }

        public int Identidade { get; }

        public int Operacao { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a ConfiguracaoOperacao was removed.
    /// </summary>
    public sealed class ConfiguracaoOperacaoDescadastrada : EventMessage
    {
        public ConfiguracaoOperacaoDescadastrada(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that no ConfiguracaoOperacao has the identity given.
    /// </summary>
    public sealed class ConfiguracaoOperacaoNaoEncontrada : EventMessage
    {
        public ConfiguracaoOperacaoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Tells that another ConfiguracaoOperacao already has the name given.
    /// </summary>
    public sealed class NomeConfiguracaoOperacaoJaExiste : EventMessage
    {
        public NomeConfiguracaoOperacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a ConfiguracaoOperacao was renamed.
    /// </summary>
    public sealed class NomeConfiguracaoOperacaoAlterado : EventMessage
    {
        public NomeConfiguracaoOperacaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }
}
