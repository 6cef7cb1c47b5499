using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor
{
    /// <summary>Renames a sensor event type.</summary>
    public sealed class AlterarNomeTipoEventoSensor : Command
    {
        public AlterarNomeTipoEventoSensor(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Registers a sensor event type with an identity the repository gives.</summary>
    public class CadastrarTipoEventoSensor : Command
    {
        public CadastrarTipoEventoSensor(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>Registers a sensor event type with the identity the caller gives.</summary>
    public sealed class CadastrarTipoEventoSensorComIdentidade : CadastrarTipoEventoSensor
    {
        public CadastrarTipoEventoSensorComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes a sensor event type that nothing refers to.</summary>
    public sealed class DescadastrarTipoEventoSensor : Command
    {
        public DescadastrarTipoEventoSensor(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Asks how many records refer to a sensor event type.</summary>
    public sealed class ObterSomaReferenciasTipoEventoSensor : Query<SomaReferenciasTipoEventoSensor>
    {
        public ObterSomaReferenciasTipoEventoSensor(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
