/*
 * Declares the events that answer ProdutoAplicacao sensor commands: registration, removal, rename
 * and number change on success, and not found or name already used on refusal. Every class is a
 * sealed EventMessage with get-only properties copied from its constructor. The key pair,
 * ProdutoAplicacao identity then EventoSensor identity, appears in every event except the
 * name-conflict one.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao.Eventos
{
    /// <summary>
    /// Tells that a SensorProdutoAplicacao was registered.
    /// </summary>
    public sealed class SensorProdutoAplicacaoCadastrado : EventMessage
    {
        /// <summary>
        /// Names its key properties ProdutoAplicacao and EventoSensor, while the other events here
        /// and the commands use IdentidadeProdutoAplicacao and IdentidadeEventoSensor for the same
        /// pair. A handler correlating them must map one set of names to the other.
        /// </summary>
        public SensorProdutoAplicacaoCadastrado(int produtoAplicacao, int eventoSensor, string nome, int numeroSensor)
        {
            ProdutoAplicacao = produtoAplicacao;
            EventoSensor = eventoSensor;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public int ProdutoAplicacao { get; }

        public int EventoSensor { get; }

        public string Nome { get; }

        public int NumeroSensor { get; }
    }

    /// <summary>
    /// Tells that a SensorProdutoAplicacao was removed.
    /// </summary>
    public sealed class SensorProdutoAplicacaoDescadastrado : EventMessage
    {
        /// <summary>
        /// Holds the name and number the sensor had when removed, besides its key.
        /// </summary>
        public SensorProdutoAplicacaoDescadastrado(int identidadeProdutoAplicacao, int identidadeEventoSensor, string nome, int numeroSensor)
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
    /// Tells that no SensorProdutoAplicacao has the identity given.
    /// </summary>
    public sealed class SensorProdutoAplicacaoNaoEncontrado : EventMessage
    {
        /// <summary>
        /// Returns the unmatched key exactly as the commands carry it, owner first.
        /// </summary>
        public SensorProdutoAplicacaoNaoEncontrado(int identidadeProdutoAplicacao, int identidadeEventoSensor)
        {
            IdentidadeProdutoAplicacao = identidadeProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
        }

        public int IdentidadeProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }
    }

    /// <summary>
    /// Tells that another SensorProdutoAplicacao already has the name given.
    /// </summary>
    public sealed class NomeSensorProdutoAplicacaoJaExiste : EventMessage
    {
        /// <summary>
        /// Reports just the duplicated name, with no owner or sensor identity.
        /// </summary>
        public NomeSensorProdutoAplicacaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a SensorProdutoAplicacao was renamed.
    /// </summary>
    public sealed class NomeSensorProdutoAplicacaoAlterado : EventMessage
    {
        /// <summary>
        /// Carries the new name only; the former name is not included.
        /// </summary>
        public NomeSensorProdutoAplicacaoAlterado(int identidadeProdutoAplicacao, int identidadeEventoSensor, string novoNome)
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
    /// Tells that the sensor number of a SensorProdutoAplicacao was changed.
    /// </summary>
    public sealed class NumeroSensorProdutoAplicacaoAlterado : EventMessage
    {
        /// <summary>
        /// Carries the new number only, so a handler that needs the former one has to keep it
        /// itself.
        /// </summary>
        public NumeroSensorProdutoAplicacaoAlterado(int identidadeProdutoAplicacao, int identidadeEventoSensor, int novoNumeroSensor)
        {
            IdentidadeProdutoAplicacao = identidadeProdutoAplicacao;
            IdentidadeEventoSensor = identidadeEventoSensor;
            NovoNumeroSensor = novoNumeroSensor;
        }

        public int IdentidadeProdutoAplicacao { get; }

        public int IdentidadeEventoSensor { get; }

        public int NovoNumeroSensor { get; }
    }
}
