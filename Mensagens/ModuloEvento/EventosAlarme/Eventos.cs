using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme.Eventos
{
    /// <summary>No alarm event has the identity asked for.</summary>
    public sealed class EventoAlarmeNaoEncontrado : EventMessage
    {
        public EventoAlarmeNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another alarm event already has the name.</summary>
    public sealed class NomeEventoAlarmeJaExiste : EventMessage
    {
        public NomeEventoAlarmeJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>An alarm event already has the identity given.</summary>
    public sealed class IdentidadeEventoAlarmeJaExiste : EventMessage
    {
        public IdentidadeEventoAlarmeJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An alarm event was registered.</summary>
    public sealed class EventoAlarmeCadastrado : EventMessage
    {
        public EventoAlarmeCadastrado(int identidade, int identidadeTipo, string nome)
        {
            Identidade = identidade;
            IdentidadeTipo = identidadeTipo;
            Nome = nome;
        }

        public int Identidade { get; }

        public int IdentidadeTipo { get; }

        public string Nome { get; }
    }

    /// <summary>An alarm event was renamed.</summary>
    public sealed class NomeEventoAlarmeAlterado : EventMessage
    {
        public NomeEventoAlarmeAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>The unit of measure of an alarm event changed.</summary>
    public sealed class UnidadeMedidaEventoAlarmeAlterada : EventMessage
    {
        public UnidadeMedidaEventoAlarmeAlterada(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>The default value of an alarm event changed; null when it was cleared.</summary>
    public sealed class ValorPadraoEventoAlarmeAlterado : EventMessage
    {
        public ValorPadraoEventoAlarmeAlterado(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>An alarm event was removed.</summary>
    public sealed class EventoAlarmeDescadastrado : EventMessage
    {
        public EventoAlarmeDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
