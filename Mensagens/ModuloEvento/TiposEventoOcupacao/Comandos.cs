using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao
{
    /// <summary>Renames an occupancy event type.</summary>
    public sealed class AlterarNomeTipoEventoOcupacao : Command
    {
        public AlterarNomeTipoEventoOcupacao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Changes the classification of an occupancy event type.</summary>
    public sealed class AlterarClassificacaoTipoEventoOcupacao : Command
    {
        public AlterarClassificacaoTipoEventoOcupacao(int identidade, ClassificacaoTipoEventoOcupacao novaClassificacao)
        {
            Identidade = identidade;
            NovaClassificacao = novaClassificacao;
        }

        public int Identidade { get; }

        public ClassificacaoTipoEventoOcupacao NovaClassificacao { get; }
    }

    /// <summary>Registers an occupancy event type with an identity the repository gives.</summary>
    public class CadastrarTipoEventoOcupacao : Command
    {
        public CadastrarTipoEventoOcupacao(string nome, ClassificacaoTipoEventoOcupacao classificacao)
        {
            Nome = nome;
            Classificacao = classificacao;
        }

        public string Nome { get; }

        public ClassificacaoTipoEventoOcupacao Classificacao { get; }
    }

    /// <summary>Registers an occupancy event type with the identity the caller gives.</summary>
    public sealed class CadastrarTipoEventoOcupacaoComIdentidade : CadastrarTipoEventoOcupacao
    {
        public CadastrarTipoEventoOcupacaoComIdentidade(int identidade, string nome, ClassificacaoTipoEventoOcupacao classificacao)
            : base(nome, classificacao)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes an occupancy event type that nothing refers to.</summary>
    public sealed class DescadastrarTipoEventoOcupacao : Command
    {
        public DescadastrarTipoEventoOcupacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to an occupancy event type.</summary>
    public sealed class ObterSomaReferenciasTipoEventoOcupacao : Query<SomaReferenciasTipoEventoOcupacao>
    {
        public ObterSomaReferenciasTipoEventoOcupacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
