/*
 * Events about missions, each an immutable record built by copying constructor arguments into
 * get-only properties. Every type except NomeMissaoJaExiste names its mission by service order,
 * operation and field, first and in that order; NomeMissaoJaExiste carries only the name. Some
 * events report changes that took effect: registered, removed, dates, map, name and status. Others
 * report refusals: not found, already exists, dates out of order, still referenced, and name
 * taken. MissaoCadastrada and MissaoDescadastrada carry all eight mission values, while each
 * change event carries the key plus only what changed.
 */
using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloMissao.Missoes.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Eventos
{
    /// <summary>
    /// Tells that no mission has the identity given.
    /// </summary>
    public sealed class MissaoNaoEncontrada : EventMessage
    {
        /// <summary>
        /// Holds the key as it was given, so a consumer can match this event to the command or
        /// query that named that key.
        /// </summary>
        public MissaoNaoEncontrada(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }
    }

    /// <summary>
    /// Tells that the operational contract already has a mission on that field.
    /// </summary>
    public sealed class MissaoJaExiste : EventMessage
    {
        /// <summary>
        /// Holds only the key of the clash, not the name, dates, status or map of the registration
        /// that was turned down.
        /// </summary>
        public MissaoJaExiste(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }
    }

    /// <summary>
    /// Tells that a mission was registered, with the values it holds.
    /// </summary>
    public sealed class MissaoCadastrada : EventMessage
    {
        /// <summary>
        /// Its parameter list equals that of CadastrarMissao, so a consumer that keeps its own copy
        /// of missions can build a full record from this event alone.
        /// </summary>
        public MissaoCadastrada(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string nome, DateTime? dataInicio, DateTime? dataFim, StatusMissao status, string mapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            Nome = nome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
            MapaAplicacao = mapaAplicacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public string Nome { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        public StatusMissao Status { get; }

        public string MapaAplicacao { get; }
    }

    /// <summary>
    /// Tells that a mission was removed, with the values it held.
    /// </summary>
    public sealed class MissaoDescadastrada : EventMessage
    {
        /// <summary>
        /// Same eight parameters as MissaoCadastrada, in the same order. A consumer can therefore
        /// drop or archive the full record from this event without reading its own stored copy
        /// first.
        /// </summary>
        public MissaoDescadastrada(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string nome, DateTime? dataInicio, DateTime? dataFim, StatusMissao status, string mapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            Nome = nome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            Status = status;
            MapaAplicacao = mapaAplicacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public string Nome { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }

        public StatusMissao Status { get; }

        public string MapaAplicacao { get; }
    }

    /// <summary>
    /// Tells that the dates of a mission changed.
    /// </summary>
    public sealed class DatasMissaoAlteradas : EventMessage
    {
        /// <summary>
        /// Nothing here marks which of the two dates changed. A consumer applies both values, and a
        /// null in either is one of those values.
        /// </summary>
        public DatasMissaoAlteradas(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, DateTime? novaDataInicio, DateTime? novaDataFim)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovaDataInicio = novaDataInicio;
            NovaDataFim = novaDataFim;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public DateTime? NovaDataInicio { get; }

        public DateTime? NovaDataFim { get; }
    }

    /// <summary>
    /// Tells that the application map of a mission changed or was removed.
    /// </summary>
    public sealed class MapaAplicacaoMissaoAlterado : EventMessage
    {
        /// <summary>
        /// Mirrors AlterarMapaAplicacaoMissao parameter for parameter, so the command's values can
        /// be carried over unchanged.
        /// </summary>
        public MapaAplicacaoMissaoAlterado(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string novoMapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovoMapaAplicacao = novoMapaAplicacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public string NovoMapaAplicacao { get; }
    }

    /// <summary>
    /// Tells that the end date asked for a mission is earlier than its start date.
    /// </summary>
    public sealed class NaoPermitidaDataFimMenorDataFimMissao : EventMessage
    {
        /// <summary>
        /// Carries both dates of the refused request as nullable values. For example, DataInicio 10
        /// March with DataFim 5 March fits the case described above: 5 March comes before 10 March,
        /// and the event holds those two values.
        /// </summary>
        public NaoPermitidaDataFimMenorDataFimMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, DateTime? dataInicio, DateTime? dataFim)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            DataInicio = dataInicio;
            DataFim = dataFim;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public DateTime? DataInicio { get; }

        public DateTime? DataFim { get; }
    }

    /// <summary>
    /// Tells that a mission was kept because records still refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarMissaoComSubordinados : EventMessage
    {
        /// <summary>
        /// Carries only the key, not how many records refer to the mission. That count is what
        /// ObterSomaReferenciasMissao returns, in SomaReferenciasMissao.Total.
        /// </summary>
        public NaoPermitidoDescadastrarMissaoComSubordinados(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }
    }

    /// <summary>
    /// Tells that a mission was renamed, or its name removed.
    /// </summary>
    public sealed class NomeMissaoAlterado : EventMessage
    {
        /// <summary>
        /// NovoNome may be null, which matches AlterarNomeMissao allowing a null name.
        /// </summary>
        public NomeMissaoAlterado(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string novoNome)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovoNome = novoNome;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Tells that another mission already has the name given.
    /// </summary>
    public sealed class NomeMissaoJaExiste : EventMessage
    {
        /// <summary>
        /// Unlike every other event here, this one has no mission key. A consumer learns only the
        /// name in conflict, not which mission's command met it.
        /// </summary>
        public NomeMissaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Tells that a mission was opened or closed.
    /// </summary>
    public sealed class StatusMissaoAlterado : EventMessage
    {
        /// <summary>
        /// StatusMissao is not nullable here, the same as in the status and whole-mission commands.
        /// </summary>
        public StatusMissaoAlterado(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, StatusMissao novoStatus)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovoStatus = novoStatus;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public StatusMissao NovoStatus { get; }
    }
}
