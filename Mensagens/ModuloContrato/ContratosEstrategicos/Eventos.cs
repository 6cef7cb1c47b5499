/*
 * Defines the event messages for strategic contracts. Each one is built once through its
 * constructor and exposes its values only through get-only properties, with no checks on what it
 * is given. Every event except the name conflict names its contract by a planning identity paired
 * with an activity type identity. Registration, removal and refused removal carry a full snapshot
 * of name, optional dates and status. The change events carry only the part that changed.
 */
using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos
{
    /// <summary>
    /// Tells that no strategic contract has the identity given.
    /// </summary>
    public sealed class ContratoEstrategicoNaoEncontrado : EventMessage
    {
        /// <summary>
        /// Carries only the pair of identities that was looked up, because there is no stored
        /// contract whose other values could be reported.
        /// </summary>
        public ContratoEstrategicoNaoEncontrado(int identidadePlanejamento, int identidadeTipoAtividade)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
        }

        /// <summary>
        /// Together with IdentidadeTipoAtividade, this is the key the lookup used, so a listener
        /// has to match on both values.
        /// </summary>
        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }
    }

    /// <summary>
    /// Tells that a strategic contract with the identity given is already registered.
    /// </summary>
    public sealed class ContratoEstrategicoJaExiste : EventMessage
    {
        /// <summary>
        /// Reports only the key that clashed. The values in the refused request are not kept, so a
        /// listener cannot show them from this event.
        /// </summary>
        public ContratoEstrategicoJaExiste(int identidadePlanejamento, int identidadeTipoAtividade)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }
    }

    /// <summary>
    /// Tells that a strategic contract was registered, with the values it holds.
    /// </summary>
    public sealed class ContratoEstrategicoCadastrado : EventMessage
    {
        /// <summary>
        /// Stores every argument as given. Either date may be null, so a contract can be registered
        /// without a start, without an end, or without both.
        /// </summary>
        public ContratoEstrategicoCadastrado(int identidadePlanejamento, int identidadeTipoAtividade, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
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
    /// Tells that a strategic contract was removed, with the values it held.
    /// </summary>
    public sealed class ContratoEstrategicoDescadastrado : EventMessage
    {
        /// <summary>
        /// Has the same shape as ContratoEstrategicoCadastrado and holds the last values the
        /// contract had, so a consumer does not need to look them up after the contract is gone.
        /// </summary>
        public ContratoEstrategicoDescadastrado(int identidadePlanejamento, int identidadeTipoAtividade, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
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
    /// Tells that the dates of a strategic contract changed.
    /// </summary>
    public sealed class DatasContratoEstrategicoAlterado : EventMessage
    {
        /// <summary>
        /// Carries the date range as it now stands, with each end nullable, so one event type can
        /// report setting, moving or clearing either date.
        /// </summary>
        public DatasContratoEstrategicoAlterado(int identidadePlanejamento, int identidadeTipoAtividade, DateTime? dataInicio, DateTime? dataFim)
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
    /// Tells that the end date asked for a strategic contract is earlier than its start date.
    /// </summary>
    public sealed class NaoPermitidaDataFimMenorDataFimContratoEntrategico : EventMessage
    {
        /// <summary>
        /// Unlike the other events here, both dates are non-nullable DateTime, so this event can
        /// only be built when start and end are both known, for example an end one day before the
        /// start.
        /// </summary>
        public NaoPermitidaDataFimMenorDataFimContratoEntrategico(int identidadePlanejamento, int identidadeTipoAtividade, DateTime dataInicio, DateTime dataFim)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadeTipoAtividade { get; }

        public DateTime DataInicio { get; }

        public DateTime DataFim { get; }
    }

    /// <summary>
    /// Tells that a strategic contract was renamed.
    /// </summary>
    public sealed class NomeContratoEstrategicoAlterado : EventMessage
    {
        public NomeContratoEstrategicoAlterado(int identidadePlanejamento, int identidadeTipoAtividade, string novoNome)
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
    /// Tells that another strategic contract already has the name given.
    /// </summary>
    public sealed class NomeContratoEstrategicoJaExiste : EventMessage
    {
        /// <summary>
        /// Holds only the name that clashed and no contract identity, so it does not say which
        /// contract was being registered or renamed.
        /// </summary>
        public NomeContratoEstrategicoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a strategic contract was opened or closed.
    /// </summary>
    public sealed class StatusContratoEstrategicoAlterado : EventMessage
    {
        /// <summary>
        /// Carries the resulting StatusContrato value, not the previous one. A consumer that needs
        /// the transition has to keep the old status itself.
        /// </summary>
        public StatusContratoEstrategicoAlterado(int identidadePlanejamento, int identidadeTipoAtividade, StatusContrato status)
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
    /// Tells that a strategic contract was kept because records still refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarContratoEstrategicoComSubordinados : EventMessage
    {
        /// <summary>
        /// Carries the same snapshot as ContratoEstrategicoDescadastrado, so a listener can tell
        /// which contract stayed and with what values. Nothing here says which records refer to it.
        /// </summary>
        public NaoPermitidoDescadastrarContratoEstrategicoComSubordinados(int identidadePlanejamento, int identidadeTipoAtividade, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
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
}
