/*
 * Defines immutable request messages for strategic contracts: six commands that register, change
 * or remove one, and a query answered with a SomaReferenciasContratoEstrategico that holds a long
 * count. Every message names one contract by the same pair of ints, IdentidadePlanejamento and
 * IdentidadeTipoAtividade. Each constructor only copies its arguments into get-only properties. A
 * message therefore cannot change once built and carries exactly what the sender passed, with no
 * checks.
 */
using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Dados;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos
{
    /// <summary>
    /// Changes the whole of a strategic contract: name, dates, status, each as its own command.
    /// </summary>
    public sealed class AlterarContratoEstrategico : Command
    {
        /// <summary>
        /// Arguments are positional and the two identity ints sit side by side, so swapping them
        /// still compiles but names another contract; for example (5, 9, ...) and (9, 5, ...) are
        /// different keys.
        /// </summary>
        public AlterarContratoEstrategico(int identidadePlanejamento, int identidadeTipoAtividade, string novoNome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            // No check runs here: NovoNome may be null or empty, and DataFim may be earlier than
            // DataInicio, and the object is still built.
            NovoNome = novoNome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
        }

        /// <summary>
        /// With IdentidadeTipoAtividade this forms the contract key; the same pair appears on every
        /// message in this file, so it must be filled the same way each time.
        /// </summary>
        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }

        public string NovoNome { get; }

        /// <summary>
        /// The two dates are nullable and independent: either, both or neither may be set, for
        /// example DataInicio set and DataFim null.
        /// </summary>
        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        /// <summary>
        /// StatusContrato comes from the Estrutura contracts namespace and is shared with the
        /// operational and tactical messages.
        /// </summary>
        public StatusContrato Status { get; }
    }

    /// <summary>
    /// Changes the start and end dates of a strategic contract; null clears a date.
    /// </summary>
    public sealed class AlterarDatasContratoEstrategico : Command
    {
        /// <summary>
        /// Both dates are carried together, so changing only one still sends a value for the other;
        /// a null passed for it travels as null.
        /// </summary>
        public AlterarDatasContratoEstrategico(int identidadePlanejamento, int identidadeTipoAtividade, DateTime? dataInicio, DateTime? dataFim)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }
    }

    /// <summary>
    /// Renames a strategic contract; null clears the name.
    /// </summary>
    public sealed class AlterarNomeContratoEstrategico : Command
    {
        /// <summary>
        /// Only the key and the new name are carried; dates and status are not part of this
        /// message.
        /// </summary>
        public AlterarNomeContratoEstrategico(int identidadePlanejamento, int identidadeTipoAtividade, string novoNome)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            NovoNome = novoNome;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Opens or closes a strategic contract.
    /// </summary>
    public sealed class AlterarStatusContratoEstrategico : Command
    {
        /// <summary>
        /// The value is named Status here, as in AlterarContratoEstrategico, while the tactical
        /// counterpart names it NovoStatus.
        /// </summary>
        public AlterarStatusContratoEstrategico(int identidadePlanejamento, int identidadeTipoAtividade, StatusContrato status)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            Status = status;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }

        public StatusContrato Status { get; }
    }

    /// <summary>
    /// Registers a strategic contract; name and dates are optional.
    /// </summary>
    public sealed class CadastrarContratoEstrategico : Command
    {
        /// <summary>
        /// Same parameter order as AlterarContratoEstrategico, with Nome in place of NovoNome; name
        /// and dates may be null, but the signature always requires a status.
        /// </summary>
        public CadastrarContratoEstrategico(int identidadePlanejamento, int identidadeTipoAtividade, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            Nome = nome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }

        public string Nome { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        public StatusContrato Status { get; }
    }

    /// <summary>
    /// Removes a strategic contract, when nothing refers to it.
    /// </summary>
    public sealed class DescadastrarContratoEstrategico : Command
    {
        /// <summary>
        /// Holds only the key, so the message itself says nothing about references; that count is
        /// the answer type of ObterSomaReferenciasContratoEstrategico below.
        /// </summary>
        public DescadastrarContratoEstrategico(int identidadePlanejamento, int identidadeTipoAtividade)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }
    }

    /// <summary>
    /// Asks how many records refer to a strategic contract.
    /// </summary>
    public sealed class ObterSomaReferenciasContratoEstrategico : Query<SomaReferenciasContratoEstrategico>
    {
        /// <summary>
        /// As a Query&lt;SomaReferenciasContratoEstrategico&gt;, its answer is that type, whose
        /// Total is a long, for example 0 when no record refers to the contract.
        /// </summary>
        public ObterSomaReferenciasContratoEstrategico(int identidadePlanejamento, int identidadeTipoAtividade)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }
    }
}
