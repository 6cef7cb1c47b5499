/*
 * Defines immutable request messages for operational contracts: seven commands that register,
 * change or remove one, and a query answered with a SomaReferenciasContratoOperacional that holds
 * a long count. Every message names one contract by IdentidadeOrdemServico and IdentidadeOperacao.
 * Unlike the strategic and tactical messages, the whole-contract and register commands also carry
 * a string MapaAplicacao, and a dedicated command changes it alone. Constructors only copy their
 * arguments into get-only properties, with no checks.
 */
using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Dados;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais
{
    /// <summary>
    /// Changes the whole of a operational contract: name, dates, status, application map, each as its own command.
    /// </summary>
    public sealed class AlterarContratoOperacional : Command
    {
        /// <summary>
        /// Seven positional arguments: two ints lead, and strings sit third and last. Each
        /// same-typed pair can be swapped and still compile, so (5, 9, ...) silently keys a
        /// different contract than (9, 5, ...), and a name passed as the map goes unnoticed.
        /// </summary>
        public AlterarContratoOperacional(int identidadeOrdemServico, int identidadeOperacao, string novoNome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status, string mapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            // Stored as given, with no check on the name, on the dates or their order, or on the
            // map text.
            NovoNome = novoNome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
            MapaAplicacao = mapaAplicacao;
        }

        /// <summary>
        /// With IdentidadeOperacao this forms the contract key used by every message in this file.
        /// </summary>
        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public string NovoNome { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        public StatusContrato Status { get; }

        /// <summary>
        /// Only the operational messages carry this field in their whole-contract and register
        /// commands.
        /// </summary>
        public string MapaAplicacao { get; }
    }

    /// <summary>
    /// Changes the application map of a operational contract; null clears it.
    /// </summary>
    public sealed class AlterarMapaAplicacaoContratoOperacional : Command
    {
        /// <summary>
        /// The parameter and property here are named NovoMapaAplicacao, while the whole-contract
        /// and register commands name the same value MapaAplicacao.
        /// </summary>
        public AlterarMapaAplicacaoContratoOperacional(int identidadeOrdemServico, int identidadeOperacao, string novoMapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovoMapaAplicacao = novoMapaAplicacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        /// <summary>
        /// May be null or any text; the constructor accepts it unchanged.
        /// </summary>
        public string NovoMapaAplicacao { get; }
    }

    /// <summary>
    /// Changes the start and end dates of a operational contract; null clears a date.
    /// </summary>
    public sealed class AlterarDatasContratoOperacional : Command
    {
        /// <summary>
        /// Both dates travel together, so changing one means resending the other's current value; a
        /// null passed here is carried as null.
        /// </summary>
        public AlterarDatasContratoOperacional(int identidadeOrdemServico, int identidadeOperacao, DateTime? dataInicio, DateTime? dataFim)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        /// <summary>
        /// Nullable and independent of DataFim; for example DataInicio set with DataFim null is
        /// accepted.
        /// </summary>
        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }
    }

    /// <summary>
    /// Renames a operational contract; null clears the name.
    /// </summary>
    public sealed class AlterarNomeContratoOperacional : Command
    {
        /// <summary>
        /// Only the key and the new name are carried; dates, status and map are left out.
        /// </summary>
        public AlterarNomeContratoOperacional(int identidadeOrdemServico, int identidadeOperacao, string novoNome)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovoNome = novoNome;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Opens or closes a operational contract.
    /// </summary>
    public sealed class AlterarStatusContratoOperacional : Command
    {
        /// <summary>
        /// The key ints come first, then the status; no other field is carried.
        /// </summary>
        public AlterarStatusContratoOperacional(int identidadeOrdemServico, int identidadeOperacao, StatusContrato status)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            Status = status;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public StatusContrato Status { get; }
    }

    /// <summary>
    /// Registers a operational contract; name and dates are optional.
    /// </summary>
    public sealed class CadastrarContratoOperacional : Command
    {
        /// <summary>
        /// Same order as AlterarContratoOperacional: key, name, dates, status, map. Name, dates and
        /// map may be null, and an end date earlier than the start is still accepted here.
        /// </summary>
        public CadastrarContratoOperacional(int identidadeOrdemServico, int identidadeOperacao, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status, string mapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            Nome = nome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
            MapaAplicacao = mapaAplicacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public string Nome { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        public StatusContrato Status { get; }

        public string MapaAplicacao { get; }
    }

    /// <summary>
    /// Removes a operational contract, when nothing refers to it.
    /// </summary>
    public sealed class DescadastrarContratoOperacional : Command
    {
        /// <summary>
        /// Carries only the key; nothing about references to the contract is part of this message.
        /// </summary>
        public DescadastrarContratoOperacional(int identidadeOrdemServico, int identidadeOperacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }
    }

    /// <summary>
    /// Asks how many records refer to a operational contract.
    /// </summary>
    public sealed class ObterSomaReferenciasContratoOperacional : Query<SomaReferenciasContratoOperacional>
    {
        /// <summary>
        /// As a Query&lt;SomaReferenciasContratoOperacional&gt;, its answer is that type, whose
        /// Total is a long.
        /// </summary>
        public ObterSomaReferenciasContratoOperacional(int identidadeOrdemServico, int identidadeOperacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }
    }
}
