/*
 * Declares the commands and one query for operation records, each created under an activity with a
 * name, a risk text and a prevention text. Risk and prevention are changed together as a
 * recommendation; the name can be changed alone, or all three at once. Responsible persons are
 * added or removed by their int identity. Values are fixed at construction and none is checked, so
 * null or empty texts pass through.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes
{
    /// <summary>
    /// The operation comes first and the person second; both are ints, so a swap compiles.
    /// </summary>
    public sealed class AdicionarResponsavelOperacao : Command
    {
        public AdicionarResponsavelOperacao(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class AlterarNomeOperacao : Command
    {
        public AlterarNomeOperacao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Replaces name, risk and prevention in one message, covering what AlterarNomeOperacao and
    /// AlterarRecomendacaoOperacao do separately.
    /// </summary>
    public sealed class AlterarOperacao : Command
    {
        public AlterarOperacao(int identidade, string novoNome, string novoRisco, string novaPrevencao)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovoRisco = novoRisco;
            NovaPrevencao = novaPrevencao;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public string NovoRisco { get; }

        public string NovaPrevencao { get; }
    }

    /// <summary>
    /// Risk and prevention are set as a pair here, and the name is left to the other commands.
    /// </summary>
    public sealed class AlterarRecomendacaoOperacao : Command
    {
        public AlterarRecomendacaoOperacao(int identidade, string novoRisco, string novaPrevencao)
        {
            Identidade = identidade;
            NovoRisco = novoRisco;
            NovaPrevencao = novaPrevencao;
        }

        public int Identidade { get; }

        public string NovoRisco { get; }

        public string NovaPrevencao { get; }
    }

    /// <summary>
    /// IdentidadeAtividade ties the new operation to its activity; the class is not sealed, so
    /// CadastrarOperacaoComIdentidade can extend it.
    /// </summary>
    public class CadastrarOperacao : Command
    {
        public CadastrarOperacao(int identidadeAtividade, string nome, string risco, string prevencao)
        {
            IdentidadeAtividade = identidadeAtividade;
            Nome = nome;
            Risco = risco;
            Prevencao = prevencao;
        }

        public int IdentidadeAtividade { get; }

        public string Nome { get; }

        public string Risco { get; }

        public string Prevencao { get; }
    }

    /// <summary>
    /// Adds a caller-chosen identity before the base arguments and is accepted anywhere a
    /// CadastrarOperacao is expected.
    /// </summary>
    public sealed class CadastrarOperacaoComIdentidade : CadastrarOperacao
    {
        public CadastrarOperacaoComIdentidade(int identidade, int identidadeAtividade, string nome, string risco, string prevencao)
            : base(identidadeAtividade, nome, risco, prevencao)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarOperacao : Command
    {
        public DescadastrarOperacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class RemoverResponsavelOperacao : Command
    {
        public RemoverResponsavelOperacao(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// The generic argument fixes SomaReferenciasOperacao as this query's result type.
    /// </summary>
    public sealed class ObterSomaReferenciasOperacao : Query<SomaReferenciasOperacao>
    {
        public ObterSomaReferenciasOperacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
