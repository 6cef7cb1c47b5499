using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos
{
    /// <summary>
    /// Tells that no operational contract has the identity given.
    /// </summary>
    public sealed class ContratoOperacionalNaoEncontrado : EventMessage
    {
        public ContratoOperacionalNaoEncontrado(int identidadeOrdemServico, int identidadeOperacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }
    }

    /// <summary>
    /// Tells that an operational contract with the identity given is already registered.
    /// </summary>
    public sealed class ContratoOperacionalJaExiste : EventMessage
    {
        public ContratoOperacionalJaExiste(int identidadeOrdemServico, int identidadeOperacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }
    }

    /// <summary>
    /// Tells that a operational contract was registered, with the values it holds.
    /// </summary>
    public sealed class ContratoOperacionalCadastrado : EventMessage
    {
        public ContratoOperacionalCadastrado(int identidadeOrdemServico, int identidadeOperacao, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status, string mapaAplicacao)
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
    /// Tells that a operational contract was removed, with the values it held.
    /// </summary>
    public sealed class ContratoOperacionalDescadastrado : EventMessage
    {
        public ContratoOperacionalDescadastrado(int identidadeOrdemServico, int identidadeOperacao, string nome, DateTime? dataInicio, DateTime? dataFim, StatusContrato status, string mapaAplicacao)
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
    /// Tells that the dates of a operational contract changed.
    /// </summary>
    public sealed class DatasContratoOperacionalAlterado : EventMessage
    {
        public DatasContratoOperacionalAlterado(int identidadeOrdemServico, int identidadeOperacao, DateTime? dataInicio, DateTime? dataFim)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }
    }

    /// <summary>
    /// Tells that the end date asked for a operational contract is earlier than its start date.
    /// </summary>
    public sealed class NaoPermitidaDataFimMenorDataFimContratoOperacional : EventMessage
    {
        public NaoPermitidaDataFimMenorDataFimContratoOperacional(int identidadeOrdemServico, int identidadeOperacao, DateTime dataInicio, DateTime dataFim)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public DateTime DataInicio { get; }

        public DateTime DataFim { get; }
    }

    /// <summary>
    /// Tells that a operational contract was renamed.
    /// </summary>
    public sealed class NomeContratoOperacionalAlterado : EventMessage
    {
        public NomeContratoOperacionalAlterado(int identidadeOrdemServico, int identidadeOperacao, string novoNome)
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
    /// Tells that another operational contract already has the name given.
    /// </summary>
    public sealed class NomeContratoOperacionalJaExiste : EventMessage
    {
        public NomeContratoOperacionalJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a operational contract was opened or closed.
    /// </summary>
    public sealed class StatusContratoOperacionalAlterado : EventMessage
    {
        public StatusContratoOperacionalAlterado(int identidadeOrdemServico, int identidadeOperacao, StatusContrato status)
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
    /// Tells that a operational contract was kept because records still refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarContratoOperacionalComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarContratoOperacionalComSubordinados(int identidadeOrdemServico, int identidadeOperacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }
    }

    /// <summary>
    /// Tells that the application map of a operational contract changed.
    /// </summary>
    public sealed class MapaAplicacaoContratoOperacionalAlterado : EventMessage
    {
        public MapaAplicacaoContratoOperacionalAlterado(int identidadeOrdemServico, int identidadeOperacao, string novoMapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovoMapaAplicacao = novoMapaAplicacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public string NovoMapaAplicacao { get; }
    }
}
