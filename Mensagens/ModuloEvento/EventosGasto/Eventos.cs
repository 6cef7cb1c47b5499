using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto.Eventos
{
    /// <summary>No expense event has the identity asked for.</summary>
    public sealed class EventoGastoNaoEncontrado : EventMessage
    {
        public EventoGastoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another expense event already has the name.</summary>
    public sealed class NomeEventoGastoJaExiste : EventMessage
    {
        public NomeEventoGastoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>An expense event already has the identity given.</summary>
    public sealed class IdentidadeEventoGastoJaExiste : EventMessage
    {
        public IdentidadeEventoGastoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An expense event was registered.</summary>
    public sealed class EventoGastoCadastrado : EventMessage
    {
        public EventoGastoCadastrado(int identidade, int identidadeTipo, string nome)
        {
            Identidade = identidade;
            IdentidadeTipo = identidadeTipo;
            Nome = nome;
        }

        public int Identidade { get; }

        public int IdentidadeTipo { get; }

        public string Nome { get; }
    }

    /// <summary>An expense event was renamed.</summary>
    public sealed class NomeEventoGastoAlterado : EventMessage
    {
        public NomeEventoGastoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>The unit of measure of an expense event changed.</summary>
    public sealed class UnidadeMedidaEventoGastoAlterada : EventMessage
    {
        public UnidadeMedidaEventoGastoAlterada(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>The default value of an expense event changed; null when it was cleared.</summary>
    public sealed class ValorPadraoEventoGastoAlterado : EventMessage
    {
        public ValorPadraoEventoGastoAlterado(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>An expense event was removed.</summary>
    public sealed class EventoGastoDescadastrado : EventMessage
    {
        public EventoGastoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
