using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme.Eventos
{
    /// <summary>No alarm event type has the identity asked for.</summary>
    public sealed class TipoEventoAlarmeNaoEncontrado : EventMessage
    {
        public TipoEventoAlarmeNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another alarm event type already has the name.</summary>
    public sealed class NomeTipoEventoAlarmeJaExiste : EventMessage
    {
        public NomeTipoEventoAlarmeJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>An alarm event type already has the identity given.</summary>
    public sealed class IdentidadeTipoEventoAlarmeJaExiste : EventMessage
    {
        public IdentidadeTipoEventoAlarmeJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An alarm event type was registered.</summary>
    public sealed class TipoEventoAlarmeCadastrado : EventMessage
    {
        public TipoEventoAlarmeCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>An alarm event type was renamed.</summary>
    public sealed class NomeTipoEventoAlarmeAlterado : EventMessage
    {
        public NomeTipoEventoAlarmeAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>An alarm event type still has events of its type, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarTipoEventoAlarmeComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoEventoAlarmeComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An alarm event type was removed.</summary>
    public sealed class TipoEventoAlarmeDescadastrado : EventMessage
    {
        public TipoEventoAlarmeDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
