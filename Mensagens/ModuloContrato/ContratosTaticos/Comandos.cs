/*
 * Defines immutable request messages for tactical contracts: six commands that register, change or
 * remove one, and a query answered with a SomaReferenciasContratoTatico that holds a long count.
 * Every message names one contract by IdentidadeMicroPlanejamento and IdentidadeAtividade.
 * Constructors only copy their arguments into get-only properties, with no checks. The
 * status-change command names its value NovoStatus, while AlterarContratoTatico and
 * CadastrarContratoTatico use Status.
 */
using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Dados;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos
{
    /// <summary>
    /// Changes the whole of a tactical contract: name, dates, status, each as its own command.
    /// </summary>
    public sealed class AlterarContratoTatico : Command
    {
        /// <summary>
        /// The two identity ints are adjacent and positional, so swapping them still compiles but
        /// names another contract; for example (3, 7, ...) and (7, 3, ...) are different keys.
        /// </summary>
        public AlterarContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade, string novoNome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
            // No check runs here: the name may be null or empty and DataFim may be earlier than
            // DataInicio.
            NovoNome = novoNome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
        }

        /// <summary>
        /// With IdentidadeAtividade this forms the contract key shared by every message in this
        /// file.
        /// </summary>
        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }

        public string NovoNome { get; }

        /// <summary>
        /// Either date may be null on its own; for example a start with no end is accepted.
        /// </summary>
        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        public StatusContrato Status { get; }
    }

    /// <summary>
    /// Changes the start and end dates of a tactical contract; null clears a date.
    /// </summary>
    public sealed class AlterarDatasContratoTatico : Command
    {
        /// <summary>
        /// Both dates are carried together, so changing only one still sends a value for the other;
        /// a null passed for it travels as null.
        /// </summary>
        public AlterarDatasContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade, DateTime? dataInicio, DateTime? dataFim)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }
    }

    /// <summary>
    /// Renames a tactical contract; null clears the name.
    /// </summary>
    public sealed class AlterarNomeContratoTatico : Command
    {
        /// <summary>
        /// Only the key and the new name are carried.
        /// </summary>
        public AlterarNomeContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade, string novoNome)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
            NovoNome = novoNome;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Opens or closes a tactical contract.
    /// </summary>
    public sealed class AlterarStatusContratoTatico : Command
    {
        /// <summary>
        /// Unlike the strategic and operational status commands, the value here is named
        /// NovoStatus, both as parameter and property.
        /// </summary>
        public AlterarStatusContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade, StatusContrato novoStatus)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
            NovoStatus = novoStatus;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }

        /// <summary>
        /// Code that maps status messages across the three contract kinds must read NovoStatus
        /// here, not Status.
        /// </summary>
        public StatusContrato NovoStatus { get; }
    }

    /// <summary>
    /// Registers a tactical contract; name and dates are optional.
    /// </summary>
    public sealed class CadastrarContratoTatico : Command
    {
        /// <summary>
        /// Same parameter order as AlterarContratoTatico, with Nome in place of NovoNome; name and
        /// dates may be null, but the signature always requires a status.
        /// </summary>
        public CadastrarContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
            Nome = nome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }

        public string Nome { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        public StatusContrato Status { get; }
    }

    /// <summary>
    /// Removes a tactical contract, when nothing refers to it.
    /// </summary>
    public sealed class DescadastrarContratoTatico : Command
    {
        /// <summary>
        /// Holds only the key; the reference count is asked for through
        /// ObterSomaReferenciasContratoTatico below.
        /// </summary>
        public DescadastrarContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }
    }

    /// <summary>
    /// Asks how many records refer to a tactical contract.
    /// </summary>
    public sealed class ObterSomaReferenciasContratoTatico : Query<SomaReferenciasContratoTatico>
    {
        /// <summary>
        /// As a Query&lt;SomaReferenciasContratoTatico&gt;, its answer is that type, whose Total is
        /// a long, for example 0 when no record refers to the contract.
        /// </summary>
        public ObterSomaReferenciasContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }
    }
}
