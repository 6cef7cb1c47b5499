/*
 * Commands and one query about missions. Each is an immutable message: the constructor copies its
 * arguments into get-only properties and checks nothing. Nulls, zero or negative identities, and
 * an end date earlier than the start date all reach the receiver as given. Every type here names a
 * mission with the same three integers, service order, operation and field, passed first and in
 * that order. The commands derive from Command. The reference-count query derives from
 * Query<SomaReferenciasMissao>, which types its answer as a long total.
 */
using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Dados;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloMissao.Missoes.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes
{
    /// <summary>
    /// Changes the start and end dates of a mission; null clears a date.
    /// </summary>
    public sealed class AlterarDatasMissao : Command
    {
        /// <summary>
        /// Both dates travel together, and the type has no marker for a date left unchanged. A
        /// caller moving only the end date still passes the start date. For example, to keep a
        /// start of 1 March and move the end to 10 March, pass (…, 1 March, 10 March).
        /// </summary>
        public AlterarDatasMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, DateTime? novaDataInicio, DateTime? novaDataFim)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovaDataInicio = novaDataInicio;
            NovaDataFim = novaDataFim;
        }

        /// <summary>
        /// This value identifies the mission only together with IdentidadeOperacao and
        /// IdentidadeTalhao below; none of the three alone is the key.
        /// </summary>
        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public DateTime? NovaDataInicio { get; }

        public DateTime? NovaDataFim { get; }
    }

    /// <summary>
    /// Changes the application map of a mission; null removes it.
    /// </summary>
    public sealed class AlterarMapaAplicacaoMissao : Command
    {
        /// <summary>
        /// The map is an opaque string and nothing here reads its content. An empty string stays a
        /// separate value from null and is not turned into null.
        /// </summary>
        public AlterarMapaAplicacaoMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string novoMapaAplicacao)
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
    /// Changes the whole of a mission: name, dates, status, application map, each as its own command.
    /// </summary>
    public sealed class AlterarMissao : Command
    {
        /// <summary>
        /// All eight values are always present, so the receiver cannot tell which of them the
        /// caller meant to change. The name, dates and map can be null. NovoStatus is a
        /// non-nullable StatusMissao, so a status must be supplied every time.
        /// </summary>
        public AlterarMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string novoNome, DateTime? novaDataInicio, DateTime? novaDataFim, StatusMissao novoStatus, string novoMapaAplicacao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovoNome = novoNome;
            NovaDataInicio = novaDataInicio;
            NovaDataFim = novaDataFim;
            NovoStatus = novoStatus;
            NovoMapaAplicacao = novoMapaAplicacao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        /// <summary>
        /// The type allows null here, as it does for the name in AlterarNomeMissao.
        /// </summary>
        public string NovoNome { get; }

        public DateTime? NovaDataInicio { get; }

        public DateTime? NovaDataFim { get; }

        public StatusMissao NovoStatus { get; }

        public string NovoMapaAplicacao { get; }
    }

    /// <summary>
    /// Renames a mission; null removes the name.
    /// </summary>
    public sealed class AlterarNomeMissao : Command
    {
        /// <summary>
        /// Nothing here compares the name with other missions. The events include
        /// NomeMissaoJaExiste for a name already in use.
        /// </summary>
        public AlterarNomeMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string novoNome)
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
    /// Opens or closes a mission.
    /// </summary>
    public sealed class AlterarStatusMissao : Command
    {
        /// <summary>
        /// NovoStatus cannot be null, so this command can only set a status and never clear one.
        /// </summary>
        public AlterarStatusMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, StatusMissao novoStatus)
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

    /// <summary>
    /// Registers a mission of an operational contract on a field; name, dates and map are optional.
    /// </summary>
    public sealed class CadastrarMissao : Command
    {
        /// <summary>
        /// The eight parameters match the constructor of MissaoCadastrada in number, type and
        /// order, so its values can be handed across one to one.
        /// </summary>
        public CadastrarMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, string nome, DateTime? dataInicio, DateTime? dataFim, StatusMissao status, string mapaAplicacao)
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
    /// Removes a mission, when nothing refers to it.
    /// </summary>
    public sealed class DescadastrarMissao : Command
    {
        /// <summary>
        /// Only the three-part key is carried. ObterSomaReferenciasMissao takes the same three
        /// values, so both messages can be built from one key.
        /// </summary>
        public DescadastrarMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao)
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
    /// Asks how many records refer to a mission.
    /// </summary>
    public sealed class ObterSomaReferenciasMissao : Query<SomaReferenciasMissao>
    {
        /// <summary>
        /// The answer is a SomaReferenciasMissao whose Total is a long count. A Total of 0 means no
        /// record refers to the mission.
        /// </summary>
        public ObterSomaReferenciasMissao(int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao)
        {
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
        }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }
    }
}
