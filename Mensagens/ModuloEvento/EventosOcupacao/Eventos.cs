/*
 * Immutable event messages that report the outcome of occupancy-event commands: failures for a
 * missing identity, a duplicate name or a duplicate identity, and completed registration, rename,
 * unit change and removal. Each one only stores its constructor arguments in get-only properties.
 * None of them carries the prior value, so a consumer sees only the new state. Rename and unit
 * change are reported as separate events, and no single event here matches the combined alteration
 * command.
 */
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao.Eventos
{
    /// <summary>No occupancy event has the identity asked for.</summary>
    public sealed class EventoOcupacaoNaoEncontrado : EventMessage
    {
        public EventoOcupacaoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another occupancy event already has the name.</summary>
    public sealed class NomeEventoOcupacaoJaExiste : EventMessage
    {
        /// <summary>
        /// Reports the name that collided but no identity, so a consumer cannot tell from this
        /// message which record already holds the name.
        /// </summary>
        public NomeEventoOcupacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>An occupancy event already has the identity given.</summary>
    public sealed class IdentidadeEventoOcupacaoJaExiste : EventMessage
    {
        public IdentidadeEventoOcupacaoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An occupancy event was registered.</summary>
    public sealed class EventoOcupacaoCadastrado : EventMessage
    {
        /// <summary>
        /// Unlike CadastrarEventoOcupacao, the identity fields come first here; both are int, so
        /// swapping identidade and identidadeTipo compiles silently.
        /// </summary>
        public EventoOcupacaoCadastrado(int identidade, int identidadeTipo, string nome, UnidadeMedida unidadeMedida)
        {
            Identidade = identidade;
            IdentidadeTipo = identidadeTipo;
            Nome = nome;
            UnidadeMedida = unidadeMedida;
        }

        public int Identidade { get; }

        public int IdentidadeTipo { get; }

        public string Nome { get; }

        public UnidadeMedida UnidadeMedida { get; }
    }

    /// <summary>An occupancy event was renamed.</summary>
    public sealed class NomeEventoOcupacaoAlterado : EventMessage
    {
        public NomeEventoOcupacaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>The unit of measure of an occupancy event changed.</summary>
    public sealed class UnidadeMedidaEventoOcupacaoAlterada : EventMessage
    {
        /// <summary>
        /// Carries only the identity and the new unit; the event's name and type identity are not
        /// included.
        /// </summary>
        public UnidadeMedidaEventoOcupacaoAlterada(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>An occupancy event was removed.</summary>
    public sealed class EventoOcupacaoDescadastrado : EventMessage
    {
        public EventoOcupacaoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
