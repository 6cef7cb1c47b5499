/*
 * Declares the events reporting the result of section sensor commands: registered, removed,
 * renamed, renumbered, not found and duplicate name. Each is a sealed EventMessage that copies its
 * constructor arguments into get-only properties. Apart from the duplicate-name event, every class
 * carries the section identity followed by the EventoSensor identity, the key the commands use to
 * address a sensor.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao.Eventos
{
    /// <summary>
    /// Tells that a SensorSecaoProdutoAplicacao was registered.
    /// </summary>
    public sealed class SensorSecaoProdutoAplicacaoCadastrado : EventMessage
    {
        /// <summary>
        /// The key properties are named SecaoProdutoAplicacao and EventoSensor here, without the
        /// Identidade prefix the rest of this file and the commands use, though they carry the same
        /// section and event sensor identities.
        /// </summary>
        public SensorSecaoProdutoAplicacaoCadastrado(int secaoProdutoAplicacao, int eventoSensor, string nome, int numeroSensor)
        {
            SecaoProdutoAplicacao = secaoProdutoAplicacao;
            EventoSensor = eventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int SecaoProdutoAplicacao { get; }

        public int EventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Tells that a SensorSecaoProdutoAplicacao was removed.
    /// </summary>
    public sealed class SensorSecaoProdutoAplicacaoDescadastrado : EventMessage
    {
        /// <summary>
        /// Besides the key, keeps the name and number the removed sensor had, matching the fields
        /// of the registration event.
        /// </summary>
        public SensorSecaoProdutoAplicacaoDescadastrado(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor, string nome, int numeroSensor)
        {
            IdentidadeSecaoProdutoAplicacao = identidadeSecaoProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int IdentidadeSecaoProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Tells that no SensorSecaoProdutoAplicacao has the identity given.
    /// </summary>
    public sealed class SensorSecaoProdutoAplicacaoNaoEncontrado : EventMessage
    {
        /// <summary>
        /// Carries the key that matched nothing, in the order the commands take it.
        /// </summary>
        public SensorSecaoProdutoAplicacaoNaoEncontrado(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor)
        {
            IdentidadeSecaoProdutoAplicacao = identidadeSecaoProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeSecaoProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }
    }

    /// <summary>
    /// Tells that another SensorSecaoProdutoAplicacao already has the name given.
    /// </summary>
    public sealed class NomeSensorSecaoProdutoAplicacaoJaExiste : EventMessage
    {
        /// <summary>
        /// Only the duplicated name is carried, with no section identity, so this message alone
        /// does not say which section had the clash.
        /// </summary>
        public NomeSensorSecaoProdutoAplicacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a SensorSecaoProdutoAplicacao was renamed.
    /// </summary>
    public sealed class NomeSensorSecaoProdutoAplicacaoAlterado : EventMessage
    {
        /// <summary>
        /// Holds the new name and the key; the previous name is not included.
        /// </summary>
        public NomeSensorSecaoProdutoAplicacaoAlterado(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor, string novoNome)
        {
            IdentidadeSecaoProdutoAplicacao = identidadeSecaoProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNome = novoNome;
        }

        public int IdentidadeSecaoProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Tells that the sensor number of a SensorSecaoProdutoAplicacao was changed.
    /// </summary>
    public sealed class NumeroSensorSecaoProdutoAplicacaoAlterado : EventMessage
    {
        /// <summary>
        /// Holds the new number and the key. For example, (5, 9, 2) says event sensor 9 in section
        /// 5 now has number 2.
        /// </summary>
        public NumeroSensorSecaoProdutoAplicacaoAlterado(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeSecaoProdutoAplicacao = identidadeSecaoProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeSecaoProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }
}
