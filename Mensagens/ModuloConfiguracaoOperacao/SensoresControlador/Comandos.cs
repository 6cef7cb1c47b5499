/*
 * Defines the four commands for the sensors of a Controlador: register, rename, change number and
 * remove. Each sensor is addressed by the Controlador identity followed by the EventoSensor
 * identity rather than by an identity of its own. Each class only stores its unchecked constructor
 * arguments in get-only properties.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador
{
    /// <summary>
    /// Asks to register a SensorControlador.
    /// </summary>
    public sealed class CadastrarSensorControlador : Command
    {
        /// <summary>
        /// Name and number are stored as given, so a null name or a negative number is kept.
        /// Because three of the four arguments are int, a swapped identity and number still
        /// compile.
        /// </summary>
        public CadastrarSensorControlador(int identidadeControlador, int identidadeEventoSensor, string nome, int numeroSensor)
        {
            IdentidadeControlador = identidadeControlador;
            IdentidadeEventoSensor = identidadeEventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int IdentidadeControlador { get; }

        public int IdentidadeEventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Asks to rename a SensorControlador.
    /// </summary>
    public sealed class AlterarNomeSensorControlador : Command
    {
        public AlterarNomeSensorControlador(int identidadeControlador, int identidadeEventoSensor, string novoNome)
        {
            IdentidadeControlador = identidadeControlador;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNome = novoNome;
        }

        public int IdentidadeControlador { get; }

        public int IdentidadeEventoSensor { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to change the sensor number of a SensorControlador.
    /// </summary>
    public sealed class AlterarNumeroSensorControlador : Command
    {
        /// <summary>
        /// The Controlador and EventoSensor identities pick the sensor whose number is to change;
        /// the command holds no previous number to compare against.
        /// </summary>
        public AlterarNumeroSensorControlador(int identidadeControlador, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeControlador = identidadeControlador;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeControlador { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }

    /// <summary>
    /// Asks to remove a SensorControlador.
    /// </summary>
    public sealed class DescadastrarSensorControlador : Command
    {
        /// <summary>
        /// Removal needs nothing beyond the two-identity key; name and number are not carried here.
        /// </summary>
        public DescadastrarSensorControlador(int identidadeControlador, int identidadeEventoSensor)
        {
            IdentidadeControlador = identidadeControlador;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeControlador { get; }

        public int IdentidadeEventoSensor { get; }
    }
}
