using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos
{
    /// <summary>No sensor event has the identity asked for.</summary>
    public sealed class EventoSensorNaoEncontrado : EventMessage
    {
        public EventoSensorNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another sensor event already has the name.</summary>
    public sealed class NomeEventoSensorJaExiste : EventMessage
    {
        public NomeEventoSensorJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>A sensor event already has the identity given.</summary>
    public sealed class IdentidadeEventoSensorJaExiste : EventMessage
    {
        public IdentidadeEventoSensorJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>A sensor event was registered.</summary>
    public sealed class EventoSensorCadastrado : EventMessage
    {
        public EventoSensorCadastrado(int identidade, int identidadeTipo, string nome)
        {
            Identidade = identidade;
            IdentidadeTipo = identidadeTipo;
            Nome = nome;
        }

        public int Identidade { get; }

        public int IdentidadeTipo { get; }

        public string Nome { get; }
    }

    /// <summary>A sensor event was renamed.</summary>
    public sealed class NomeEventoSensorAlterado : EventMessage
    {
        public NomeEventoSensorAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>The unit of measure of a sensor event changed.</summary>
    public sealed class UnidadeMedidaEventoSensorAlterada : EventMessage
    {
        public UnidadeMedidaEventoSensorAlterada(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>The default value of a sensor event changed; null when it was cleared.</summary>
    public sealed class ValorPadraoEventoSensorAlterado : EventMessage
    {
        public ValorPadraoEventoSensorAlterado(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>A sensor event was removed.</summary>
    public sealed class EventoSensorDescadastrado : EventMessage
    {
        public EventoSensorDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
