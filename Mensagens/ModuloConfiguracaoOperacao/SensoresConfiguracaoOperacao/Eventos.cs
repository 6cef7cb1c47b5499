/*
 * Declares the events reporting what happened to a ConfiguracaoOperacao sensor command:
 * registration, removal, rename, number change, and the refusals for an unknown pair of identities
 * or a name already in use. Each is an EventMessage whose get-only properties are copied from its
 * constructor. Except for the name-conflict event, each one locates the sensor by the
 * ConfiguracaoOperacao identity followed by the EventoSensor identity, the same pair the commands
 * use.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao.Eventos
{
    /// <summary>
    /// Tells that a SensorConfiguracaoOperacao was registered.
    /// </summary>
    public sealed class SensorConfiguracaoOperacaoCadastrado : EventMessage
    {
        /// <summary>
        /// The two identities here are named ConfiguracaoOperacao and EventoSensor, without the
        /// Identidade prefix used by the other events in this file and by the commands. They hold
        /// the same pair of values, so a handler matching sensors across events must map these
        /// names itself.
        /// </summary>
        public SensorConfiguracaoOperacaoCadastrado(int configuracaoOperacao, int eventoSensor, string nome, int numeroSensor)
        {
            ConfiguracaoOperacao = configuracaoOperacao;
            EventoSensor = eventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int ConfiguracaoOperacao { get; }

        public int EventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Tells that a SensorConfiguracaoOperacao was removed.
    /// </summary>
    public sealed class SensorConfiguracaoOperacaoDescadastrado : EventMessage
    {
        /// <summary>
        /// Carries the removed sensor's name and number as well as its key pair, so both stay
        /// readable after removal.
        /// </summary>
        public SensorConfiguracaoOperacaoDescadastrado(int identidadeConfiguracaoOperacao, int identidadeEventoSensor, string nome, int numeroSensor)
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
    /// Tells that no SensorConfiguracaoOperacao has the identity given.
    /// </summary>
    public sealed class SensorConfiguracaoOperacaoNaoEncontrado : EventMessage
    {
        /// <summary>
        /// Echoes the two identities of the request that found no sensor, in the order the commands
        /// take them.
        /// </summary>
        public SensorConfiguracaoOperacaoNaoEncontrado(int identidadeConfiguracaoOperacao, int identidadeEventoSensor)
        {
            IdentidadeConfiguracaoOperacao = identidadeConfiguracaoOperacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeConfiguracaoOperacao { get; }

        public int IdentidadeEventoSensor { get; }
    }

    /// <summary>
    /// Tells that another SensorConfiguracaoOperacao already has the name given.
    /// </summary>
    public sealed class NomeSensorConfiguracaoOperacaoJaExiste : EventMessage
    {
        /// <summary>
        /// Holds only the clashing name; neither identity is included, so the message alone does
        /// not say which sensor or configuration was involved.
        /// </summary>
        public NomeSensorConfiguracaoOperacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a SensorConfiguracaoOperacao was renamed.
    /// </summary>
    public sealed class NomeSensorConfiguracaoOperacaoAlterado : EventMessage
    {
        public NomeSensorConfiguracaoOperacaoAlterado(int identidadeConfiguracaoOperacao, int identidadeEventoSensor, string novoNome)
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
    /// Tells that the sensor number of a SensorConfiguracaoOperacao was changed.
    /// </summary>
    public sealed class NumeroSensorConfiguracaoOperacaoAlterado : EventMessage
    {
        /// <summary>
        /// Carries just the new number; the previous number is not part of this event.
        /// </summary>
        public NumeroSensorConfiguracaoOperacaoAlterado(int identidadeConfiguracaoOperacao, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeConfiguracaoOperacao = identidadeConfiguracaoOperacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeConfiguracaoOperacao { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }
}
