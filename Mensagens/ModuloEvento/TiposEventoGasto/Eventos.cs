using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Eventos
{
    /// <summary>No expense event type has the identity asked for.</summary>
    public sealed class TipoEventoGastoNaoEncontrado : EventMessage
    {
        public TipoEventoGastoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another expense event type already has the name.</summary>
    public sealed class NomeTipoEventoGastoJaExiste : EventMessage
    {
        public NomeTipoEventoGastoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>An expense event type already has the identity given.</summary>
    public sealed class IdentidadeTipoEventoGastoJaExiste : EventMessage
    {
        public IdentidadeTipoEventoGastoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An expense event type was registered.</summary>
    public sealed class TipoEventoGastoCadastrado : EventMessage
    {
        public TipoEventoGastoCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>An expense event type was renamed.</summary>
    public sealed class NomeTipoEventoGastoAlterado : EventMessage
    {
        public NomeTipoEventoGastoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>An expense event type still has events of its type, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarTipoEventoGastoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoEventoGastoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An expense event type was removed.</summary>
    public sealed class TipoEventoGastoDescadastrado : EventMessage
    {
        public TipoEventoGastoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
