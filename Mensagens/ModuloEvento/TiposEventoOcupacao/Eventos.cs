using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Eventos
{
    /// <summary>No occupancy event type has the identity asked for.</summary>
    public sealed class TipoEventoOcupacaoNaoEncontrado : EventMessage
    {
        public TipoEventoOcupacaoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Another occupancy event type already has the name.</summary>
    public sealed class NomeTipoEventoOcupacaoJaExiste : EventMessage
    {
        public NomeTipoEventoOcupacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>An occupancy event type already has the identity given.</summary>
    public sealed class IdentidadeTipoEventoOcupacaoJaExiste : EventMessage
    {
        public IdentidadeTipoEventoOcupacaoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An occupancy event type was registered.</summary>
    public sealed class TipoEventoOcupacaoCadastrado : EventMessage
    {
        public TipoEventoOcupacaoCadastrado(int identidade, string nome, ClassificacaoTipoEventoOcupacao classificacao)
        {
            Identidade = identidade;
            Nome = nome;
            Classificacao = classificacao;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public ClassificacaoTipoEventoOcupacao Classificacao { get; }
    }

    /// <summary>An occupancy event type was renamed.</summary>
    public sealed class NomeTipoEventoOcupacaoAlterado : EventMessage
    {
        public NomeTipoEventoOcupacaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>The classification of an occupancy event type changed.</summary>
    public sealed class ClassificacaoTipoEventoOcupacaoAlterada : EventMessage
    {
        public ClassificacaoTipoEventoOcupacaoAlterada(int identidade, ClassificacaoTipoEventoOcupacao novaClassificacao)
        {
            Identidade = identidade;
            NovaClassificacao = novaClassificacao;
        }

        public int Identidade { get; }

        public ClassificacaoTipoEventoOcupacao NovaClassificacao { get; }
    }

    /// <summary>An occupancy event type still has events of its type, so it was not removed.</summary>
    public sealed class NaoPermitidoDescadastrarTipoEventoOcupacaoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTipoEventoOcupacaoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>An occupancy event type was removed.</summary>
    public sealed class TipoEventoOcupacaoDescadastrado : EventMessage
    {
        public TipoEventoOcupacaoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
