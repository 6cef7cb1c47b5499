using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos
{
    /// <summary>
    /// Tells that no tactical contract has the identity given.
    /// </summary>
    public sealed class ContratoTaticoNaoEncontrado : EventMessage
    {
        public ContratoTaticoNaoEncontrado(int identidadeMicroPlanejamento, int identidadeAtividade)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }
    }

    /// <summary>
    /// Tells that a tactical contract with the identity given is already registered.
    /// </summary>
    public sealed class ContratoTaticoJaExiste : EventMessage
    {
        public ContratoTaticoJaExiste(int identidadeMicroPlanejamento, int identidadeAtividade)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }
    }

    /// <summary>
    /// Tells that a tactical contract was registered, with the values it holds.
    /// </summary>
    public sealed class ContratoTaticoCadastrado : EventMessage
    {
        public ContratoTaticoCadastrado(int identidadeMicroPlanejamento, int identidadeAtividade, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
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
    /// Tells that a tactical contract was removed, with the values it held.
    /// </summary>
    public sealed class ContratoTaticoDescadastrado : EventMessage
    {
        public ContratoTaticoDescadastrado(int identidadeMicroPlanejamento, int identidadeAtividade, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status)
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
    /// Tells that the dates of a tactical contract changed.
    /// </summary>
    public sealed class DatasContratoTaticoAlterado : EventMessage
    {
        public DatasContratoTaticoAlterado(int identidadeMicroPlanejamento, int identidadeAtividade, DateTime? dataInicio, DateTime? dataFim)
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
    /// Tells that the end date asked for a tactical contract is earlier than its start date.
    /// </summary>
    public sealed class NaoPermitidaDataFimMenorDataFimContratoTatico : EventMessage
    {
        public NaoPermitidaDataFimMenorDataFimContratoTatico(int identidadeMicroPlanejamento, int identidadeAtividade, DateTime dataInicio, DateTime dataFim)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }

        public DateTime DataInicio { get; }

        public DateTime DataFim { get; }
    }

    /// <summary>
    /// Tells that a tactical contract was renamed.
    /// </summary>
    public sealed class NomeContratoTaticoAlterado : EventMessage
    {
        public NomeContratoTaticoAlterado(int identidadeMicroPlanejamento, int identidadeAtividade, string novoNome)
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
    /// Tells that another tactical contract already has the name given.
    /// </summary>
    public sealed class NomeContratoTaticoJaExiste : EventMessage
    {
        public NomeContratoTaticoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a tactical contract was opened or closed.
    /// </summary>
    public sealed class StatusContratoTaticoAlterado : EventMessage
    {
        public StatusContratoTaticoAlterado(int identidadeMicroPlanejamento, int identidadeAtividade, StatusContrato novoStatus)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
            NovoStatus = novoStatus;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }

        public StatusContrato NovoStatus { get; }
    }

    /// <summary>
    /// Tells that a tactical contract was kept because records still refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarContratoTaticoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarContratoTaticoComSubordinados(int identidadeMicroPlanejamento, int identidadeAtividade)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            IdentidadeAtividade = identidadeAtividade;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int IdentidadeAtividade { get; }
    }
}
