using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Eventos
{
    /// <summary>No maintenance event type has the identity asked for.</summary>
    public sealed class TipoEventoManutencaoNaoEncontrado : EventMessage
    {
        public TipoEventoManutencaoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another maintenance event type already has the name.</summary>
    public sealed class NomeTipoEventoManutencaoJaExiste : EventMessage
    {
        public NomeTipoEventoManutencaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>A maintenance event type already has the identity given.</summary>
    public sealed class IdentidadeTipoEventoManutencaoJaExiste : EventMessage
    {
        public IdentidadeTipoEventoManutencaoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>A maintenance event type was registered.</summary>
    public sealed class TipoEventoManutencaoCadastrado : EventMessage
    {
        public TipoEventoManutencaoCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>A maintenance event type was renamed.</summary>
    public sealed class NomeTipoEventoManutencaoAlterado : EventMessage
    {
        public NomeTipoEventoManutencaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>A maintenance event type still has events of its type, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarTipoEventoManutencaoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoEventoManutencaoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>A maintenance event type was removed.</summary>
    public sealed class TipoEventoManutencaoDescadastrado : EventMessage
    {
        public TipoEventoManutencaoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
