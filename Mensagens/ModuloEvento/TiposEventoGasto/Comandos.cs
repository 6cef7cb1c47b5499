using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto
{
    /// <summary>Renames an expense event type.</summary>
    public sealed class AlterarNomeTipoEventoGasto : Command
    {
        public AlterarNomeTipoEventoGasto(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Registers an expense event type with an identity the repository gives.</summary>
    public class CadastrarTipoEventoGasto : Command
    {
        public CadastrarTipoEventoGasto(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Registers an expense event type with the identity the caller gives.</summary>
    public sealed class CadastrarTipoEventoGastoComIdentidade : CadastrarTipoEventoGasto
    {
        public CadastrarTipoEventoGastoComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes an expense event type that nothing refers to.</summary>
    public sealed class DescadastrarTipoEventoGasto : Command
    {
        public DescadastrarTipoEventoGasto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to an expense event type.</summary>
    public sealed class ObterSomaReferenciasTipoEventoGasto : Query<SomaReferenciasTipoEventoGasto>
    {
        public ObterSomaReferenciasTipoEventoGasto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
