using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao.Eventos
{
    /// <summary>No maintenance event has the identity asked for.</summary>
    public sealed class EventoManutencaoNaoEncontrado : EventMessage
    {
        public EventoManutencaoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another maintenance event already has the name.</summary>
    public sealed class NomeEventoManutencaoJaExiste : EventMessage
    {
        public NomeEventoManutencaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>A maintenance event already has the identity given.</summary>
    public sealed class IdentidadeEventoManutencaoJaExiste : EventMessage
    {
        public IdentidadeEventoManutencaoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>A maintenance event was registered.</summary>
    public sealed class EventoManutencaoCadastrado : EventMessage
    {
        public EventoManutencaoCadastrado(int identidade, int identidadeTipo, string nome)
        {
            Identidade = identidade;
            IdentidadeTipo = identidadeTipo;
            Nome = nome;
        }

        public int Identidade { get; }

        public int IdentidadeTipo { get; }

        public string Nome { get; }
    }

    /// <summary>A maintenance event was renamed.</summary>
    public sealed class NomeEventoManutencaoAlterado : EventMessage
    {
        public NomeEventoManutencaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>The unit of measure of a maintenance event changed.</summary>
    public sealed class UnidadeMedidaEventoManutencaoAlterada : EventMessage
    {
        public UnidadeMedidaEventoManutencaoAlterada(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>The default value of a maintenance event changed; null when it was cleared.</summary>
    public sealed class ValorPadraoEventoManutencaoAlterado : EventMessage
    {
        public ValorPadraoEventoManutencaoAlterado(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>A maintenance event was removed.</summary>
    public sealed class EventoManutencaoDescadastrado : EventMessage
    {
        public EventoManutencaoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
