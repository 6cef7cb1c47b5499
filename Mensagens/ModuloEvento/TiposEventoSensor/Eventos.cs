using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Eventos
{
    /// <summary>No sensor event type has the identity asked for.</summary>
    public sealed class TipoEventoSensorNaoEncontrado : EventMessage
    {
        public TipoEventoSensorNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another sensor event type already has the name.</summary>
    public sealed class NomeTipoEventoSensorJaExiste : EventMessage
    {
        public NomeTipoEventoSensorJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>A sensor event type already has the identity given.</summary>
    public sealed class IdentidadeTipoEventoSensorJaExiste : EventMessage
    {
        public IdentidadeTipoEventoSensorJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>A sensor event type was registered.</summary>
    public sealed class TipoEventoSensorCadastrado : EventMessage
    {
        public TipoEventoSensorCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>A sensor event type was renamed.</summary>
    public sealed class NomeTipoEventoSensorAlterado : EventMessage
    {
        public NomeTipoEventoSensorAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>A sensor event type still has events of its type, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarTipoEventoSensorComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoEventoSensorComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>A sensor event type was removed.</summary>
    public sealed class TipoEventoSensorDescadastrado : EventMessage
    {
        public TipoEventoSensorDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
