using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao
{
    /// <summary>Renames a maintenance event type.</summary>
    public sealed class AlterarNomeTipoEventoManutencao : Command
    {
        public AlterarNomeTipoEventoManutencao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Registers a maintenance event type with an identity the repository gives.</summary>
    public class CadastrarTipoEventoManutencao : Command
    {
        public CadastrarTipoEventoManutencao(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Registers a maintenance event type with the identity the caller gives.</summary>
    public sealed class CadastrarTipoEventoManutencaoComIdentidade : CadastrarTipoEventoManutencao
    {
        public CadastrarTipoEventoManutencaoComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes a maintenance event type that nothing refers to.</summary>
    public sealed class DescadastrarTipoEventoManutencao : Command
    {
        public DescadastrarTipoEventoManutencao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to a maintenance event type.</summary>
    public sealed class ObterSomaReferenciasTipoEventoManutencao : Query<SomaReferenciasTipoEventoManutencao>
    {
        public ObterSomaReferenciasTipoEventoManutencao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
