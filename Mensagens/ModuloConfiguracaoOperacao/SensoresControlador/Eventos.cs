/*
 * Declares the events that report on Controlador sensor commands: registered, removed, renamed,
 * number changed, not found and name already taken. Each is an EventMessage with get-only
 * properties filled by its constructor. All but the name-conflict event carry the Controlador
 * identity and the EventoSensor identity, in that order, as the key of the sensor.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador.Eventos
{
    /// <summary>
    /// Tells that a SensorControlador was registered.
    /// </summary>
    public sealed class SensorControladorCadastrado : EventMessage
    {
        /// <summary>
        /// Here the key is exposed as Controlador and EventoSensor instead of IdentidadeControlador
        /// and IdentidadeEventoSensor. The values are the same pair of identities, so code joining
        /// this event with the others has to use these names.
        /// </summary>
        public SensorControladorCadastrado(int controlador, int eventoSensor, string nome, int numeroSensor)
        {
            Controlador = controlador;
            EventoSensor = eventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int Controlador { get; }

        public int EventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Tells that a SensorControlador was removed.
    /// </summary>
    public sealed class SensorControladorDescadastrado : EventMessage
    {
        /// <summary>
        /// Reports the removed sensor's name and number alongside its key: the same four values as
        /// the registration event, under the prefixed names.
        /// </summary>
        public SensorControladorDescadastrado(int identidadeControlador, int identidadeEventoSensor, string nome, int numeroSensor)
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
    /// Tells that no SensorControlador has the identity given.
    /// </summary>
    public sealed class SensorControladorNaoEncontrado : EventMessage
    {
        /// <summary>
        /// Carries the key that matched no sensor, so a handler can relate the refusal to the
        /// command carrying that key.
        /// </summary>
        public SensorControladorNaoEncontrado(int identidadeControlador, int identidadeEventoSensor)
        {
            IdentidadeControlador = identidadeControlador;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeControlador { get; }

        public int IdentidadeEventoSensor { get; }
    }

    /// <summary>
    /// Tells that another SensorControlador already has the name given.
    /// </summary>
    public sealed class NomeSensorControladorJaExiste : EventMessage
    {
        /// <summary>
        /// Only the name is reported; there is no Controlador identity to show where the clash
        /// happened.
        /// </summary>
        public NomeSensorControladorJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a SensorControlador was renamed.
    /// </summary>
    public sealed class NomeSensorControladorAlterado : EventMessage
    {
        public NomeSensorControladorAlterado(int identidadeControlador, int identidadeEventoSensor, string novoNome)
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
    /// Tells that the sensor number of a SensorControlador was changed.
    /// </summary>
    public sealed class NumeroSensorControladorAlterado : EventMessage
    {
        /// <summary>
        /// Holds the new sensor number only; nothing records what the number was before.
        /// </summary>
        public NumeroSensorControladorAlterado(int identidadeControlador, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeControlador = identidadeControlador;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeControlador { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }
}
