/*
 * Defines the commands to register, rename, renumber and remove a sensor attached to a
 * ProdutoAplicacao. A sensor is picked out by two ints, the ProdutoAplicacao identity then the
 * EventoSensor identity, and every constructor takes them first in that order. The classes only
 * hold values: get-only properties assigned once in the constructor, without any checking.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao
{
    /// <summary>
    /// Asks to register a SensorProdutoAplicacao.
    /// </summary>
    public sealed class CadastrarSensorProdutoAplicacao : Command
    {
        /// <summary>
        /// Only the owner differs from the other sensor registration commands. For example, (12, 4,
        /// name, 2) registers number 2 for event sensor 4 under ProdutoAplicacao 12.
        /// </summary>
        public CadastrarSensorProdutoAplicacao(int identidadeProdutoAplicacao, int identidadeEventoSensor, string nome, int numeroSensor)
        {
            IdentidadeProdutoAplicacao = identidadeProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int IdentidadeProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Asks to rename a SensorProdutoAplicacao.
    /// </summary>
    public sealed class AlterarNomeSensorProdutoAplicacao : Command
    {
        /// <summary>
        /// The new name is stored as passed, so an empty or null value reaches whoever handles the
        /// command.
        /// </summary>
        public AlterarNomeSensorProdutoAplicacao(int identidadeProdutoAplicacao, int identidadeEventoSensor, string novoNome)
        {
            IdentidadeProdutoAplicacao = identidadeProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNome = novoNome;
        }

        public int IdentidadeProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to change the sensor number of a SensorProdutoAplicacao.
    /// </summary>
    public sealed class AlterarNumeroSensorProdutoAplicacao : Command
    {
        /// <summary>
        /// Three ints in a row: owner identity, event sensor identity, then the new number. The
        /// compiler does not check their order.
        /// </summary>
        public AlterarNumeroSensorProdutoAplicacao(int identidadeProdutoAplicacao, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeProdutoAplicacao = identidadeProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }

    /// <summary>
    /// Asks to remove a SensorProdutoAplicacao.
    /// </summary>
    public sealed class DescadastrarSensorProdutoAplicacao : Command
    {
        public DescadastrarSensorProdutoAplicacao(int identidadeProdutoAplicacao, int identidadeEventoSensor)
        {
            IdentidadeProdutoAplicacao = identidadeProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }
    }
}
