/*
 * Defines the four commands for the sensors of a ConfiguracaoOperacao: register, rename, change
 * number and remove. No command has a single sensor identity. Instead, a sensor is addressed by
 * the pair of the ConfiguracaoOperacao identity and the EventoSensor identity, and that pair leads
 * every constructor in the same order. Each class only stores its unchecked constructor arguments
 * in get-only properties.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao
{
    /// <summary>
    /// Asks to register a SensorConfiguracaoOperacao.
    /// </summary>
    public sealed class CadastrarSensorConfiguracaoOperacao : Command
    {
        /// <summary>
        /// The first two ints are identities and the fourth is the sensor number, so passing them
        /// in the wrong order still compiles. For example, (3, 7, name, 1) targets configuration 3
        /// and event sensor 7 with number 1.
        /// </summary>
        public CadastrarSensorConfiguracaoOperacao(int identidadeConfiguracaoOperacao, int identidadeEventoSensor, string nome, int numeroSensor)
        {
            IdentidadeConfiguracaoOperacao = identidadeConfiguracaoOperacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int IdentidadeConfiguracaoOperacao { get; }

        public int IdentidadeEventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Asks to rename a SensorConfiguracaoOperacao.
    /// </summary>
    public sealed class AlterarNomeSensorConfiguracaoOperacao : Command
    {
        /// <summary>
        /// Only the name is new here; the pair of identities selects the sensor, and the command
        /// carries no replacement for either identity.
        /// </summary>
        public AlterarNomeSensorConfiguracaoOperacao(int identidadeConfiguracaoOperacao, int identidadeEventoSensor, string novoNome)
        {
            IdentidadeConfiguracaoOperacao = identidadeConfiguracaoOperacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNome = novoNome;
        }

        public int IdentidadeConfiguracaoOperacao { get; }

        public int IdentidadeEventoSensor { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to change the sensor number of a SensorConfiguracaoOperacao.
    /// </summary>
    public sealed class AlterarNumeroSensorConfiguracaoOperacao : Command
    {
        /// <summary>
        /// NovoNumeroSensor is taken as given, so zero, a negative value or a number already used
        /// elsewhere is not rejected here.
        /// </summary>
        public AlterarNumeroSensorConfiguracaoOperacao(int identidadeConfiguracaoOperacao, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeConfiguracaoOperacao = identidadeConfiguracaoOperacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeConfiguracaoOperacao { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }

    /// <summary>
    /// Asks to remove a SensorConfiguracaoOperacao.
    /// </summary>
    public sealed class DescadastrarSensorConfiguracaoOperacao : Command
    {
        public DescadastrarSensorConfiguracaoOperacao(int identidadeConfiguracaoOperacao, int identidadeEventoSensor)
        {
            IdentidadeConfiguracaoOperacao = identidadeConfiguracaoOperacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeConfiguracaoOperacao { get; }

        public int IdentidadeEventoSensor { get; }
    }
}
