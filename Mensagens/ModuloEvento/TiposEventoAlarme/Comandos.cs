using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme
{
    /// <summary>Renames an alarm event type.</summary>
    public sealed class AlterarNomeTipoEventoAlarme : Command
    {
        public AlterarNomeTipoEventoAlarme(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Registers an alarm event type with an identity the repository gives.</summary>
    public class CadastrarTipoEventoAlarme : Command
    {
        public CadastrarTipoEventoAlarme(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Registers an alarm event type with the identity the caller gives.</summary>
    public sealed class CadastrarTipoEventoAlarmeComIdentidade : CadastrarTipoEventoAlarme
    {
        public CadastrarTipoEventoAlarmeComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes an alarm event type that nothing refers to.</summary>
    public sealed class DescadastrarTipoEventoAlarme : Command
    {
        public DescadastrarTipoEventoAlarme(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to an alarm event type.</summary>
    public sealed class ObterSomaReferenciasTipoEventoAlarme : Query<SomaReferenciasTipoEventoAlarme>
    {
        public ObterSomaReferenciasTipoEventoAlarme(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
