/*
 * Immutable command and query messages for plannings, the top level that micro-plannings point to
 * through IdentidadePlanejamento. A planning has only a name, with no short name, so there is one
 * rename command. The responsible-person commands name the planning's id IdentidadePlanejamento,
 * while the other messages call it Identidade. The query's answer is a
 * SomaReferenciasPlanejamento.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos
{
    /// <summary>
    /// Takes the planning id as IdentidadePlanejamento rather than Identidade;
    /// RemoverResponsavelPlanejamento uses the same names.
    /// </summary>
    public sealed class AdicionarResponsavelPlanejamento : Command
    {
        public AdicionarResponsavelPlanejamento(int identidadePlanejamento, int identidadePessoa)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class AlterarNomePlanejamento : Command
    {
        public AlterarNomePlanejamento(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Not sealed, because CadastrarPlanejamentoComIdentidade derives from it. It carries just the
    /// name.
    /// </summary>
    public class CadastrarPlanejamento : Command
    {
        public CadastrarPlanejamento(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Adds a sender-chosen Identidade. A type-test for CadastrarPlanejamento also matches this
    /// subclass, so it must be checked first to tell the two apart.
    /// </summary>
    public sealed class CadastrarPlanejamentoComIdentidade : CadastrarPlanejamento
    {
        public CadastrarPlanejamentoComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarPlanejamento : Command
    {
        public DescadastrarPlanejamento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class RemoverResponsavelPlanejamento : Command
    {
        public RemoverResponsavelPlanejamento(int identidadePlanejamento, int identidadePessoa)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Its answer is a SomaReferenciasPlanejamento whose long Total belongs to the planning
    /// Identidade.
    /// </summary>
    public sealed class ObterSomaReferenciasPlanejamento : Query<SomaReferenciasPlanejamento>
    {
        public ObterSomaReferenciasPlanejamento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
