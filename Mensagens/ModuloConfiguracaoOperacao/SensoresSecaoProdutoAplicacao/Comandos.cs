/*
 * Defines the four commands on sensors belonging to a SecaoProdutoAplicacao: register, rename,
 * change number and remove. They follow the shape of the other sensor commands. The section's
 * integer identity takes the owner position, followed by the EventoSensor identity, and together
 * they form the sensor's key. Each class only stores its unchecked constructor arguments in
 * get-only properties.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao
{
    /// <summary>
    /// Asks to register a SensorSecaoProdutoAplicacao.
    /// </summary>
    public sealed class CadastrarSensorSecaoProdutoAplicacao : Command
    {
        /// <summary>
        /// The first argument identifies the section, not its product. For example, (5, 9, name, 1)
        /// registers number 1 for event sensor 9 in section 5.
        /// </summary>
        public CadastrarSensorSecaoProdutoAplicacao(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor, string nome, int numeroSensor)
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
    /// Asks to rename a SensorSecaoProdutoAplicacao.
    /// </summary>
    public sealed class AlterarNomeSensorSecaoProdutoAplicacao : Command
    {
        /// <summary>
        /// Changes only the name; the sensor is found by the two identities, which the command does
        /// not alter.
        /// </summary>
        public AlterarNomeSensorSecaoProdutoAplicacao(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor, string novoNome)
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
    /// Asks to change the sensor number of a SensorSecaoProdutoAplicacao.
    /// </summary>
    public sealed class AlterarNumeroSensorSecaoProdutoAplicacao : Command
    {
        /// <summary>
        /// The new number is stored as given, with no range or uniqueness check in this class.
        /// </summary>
        public AlterarNumeroSensorSecaoProdutoAplicacao(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeSecaoProdutoAplicacao = identidadeSecaoProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeSecaoProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }

    /// <summary>
    /// Asks to remove a SensorSecaoProdutoAplicacao.
    /// </summary>
    public sealed class DescadastrarSensorSecaoProdutoAplicacao : Command
    {
        /// <summary>
        /// Removal is requested by key alone; no name or number travels with it.
        /// </summary>
        public DescadastrarSensorSecaoProdutoAplicacao(int identidadeSecaoProdutoAplicacao, int identidadeEventoSensor)
        {
            IdentidadeSecaoProdutoAplicacao = identidadeSecaoProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeSecaoProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }
    }
}
