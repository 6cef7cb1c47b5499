/*
 * Immutable command and query messages for micro-plannings, each built once through its
 * constructor and then read through get-only properties. The commands derive from Command, and the
 * one query derives from Query<SomaReferenciasMicroPlanejamento>, which ties it to the result type
 * in the Dados namespace. A micro-planning is addressed by its int Identidade, and a new one is
 * placed under a parent planning through IdentidadePlanejamento. No constructor here checks its
 * arguments, so null or empty names are stored as given.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos
{
    /// <summary>
    /// Links a person, given by IdentidadePessoa, to the micro-planning Identidade.
    /// RemoverResponsavelMicroPlanejamento below carries the same pair of ints.
    /// </summary>
    public sealed class AdicionarResponsavelMicroPlanejamento : Command
    {
        public AdicionarResponsavelMicroPlanejamento(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Carries both new names in one message, while AlterarNomeMicroPlanejamento and
    /// AlterarNomeCurtoMicroPlanejamento carry one name each.
    /// </summary>
    public sealed class AlterarMicroPlanejamento : Command
    {
        public AlterarMicroPlanejamento(int identidade, string novoNome, string novoNomeCurto)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovoNomeCurto = novoNomeCurto;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public string NovoNomeCurto { get; }
    }

    public sealed class AlterarNomeMicroPlanejamento : Command
    {
        public AlterarNomeMicroPlanejamento(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class AlterarNomeCurtoMicroPlanejamento : Command
    {
        public AlterarNomeCurtoMicroPlanejamento(int identidade, string novoNomeCurto)
        {
            Identidade = identidade;
            NovoNomeCurto = novoNomeCurto;
        }

        public int Identidade { get; }

        public string NovoNomeCurto { get; }
    }

    /// <summary>
    /// Not sealed, because CadastrarMicroPlanejamentoComIdentidade derives from it. It has no
    /// Identidade of its own, so the sender does not choose the new micro-planning's id.
    /// </summary>
    public class CadastrarMicroPlanejamento : Command
    {
        public CadastrarMicroPlanejamento(int identidadePlanejamento, string nome, string nomeCurto)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            Nome = nome;
            NomeCurto = nomeCurto;
        }

        public int IdentidadePlanejamento { get; }

        public string Nome { get; }

        public string NomeCurto { get; }
    }

    /// <summary>
    /// Adds a sender-chosen Identidade to the base fields. As a subclass, it also matches any code
    /// that accepts or type-tests for CadastrarMicroPlanejamento, so that code must test for this
    /// derived type first to tell the two apart.
    /// </summary>
    public sealed class CadastrarMicroPlanejamentoComIdentidade : CadastrarMicroPlanejamento
    {
        public CadastrarMicroPlanejamentoComIdentidade(int identidade, int identidadePlanejamento, string nome, string nomeCurto)
            : base(identidadePlanejamento, nome, nomeCurto)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarMicroPlanejamento : Command
    {
        public DescadastrarMicroPlanejamento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class RemoverResponsavelMicroPlanejamento : Command
    {
        public RemoverResponsavelMicroPlanejamento(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Its answer is a SomaReferenciasMicroPlanejamento, and that type's long Total is the sum
    /// asked for the micro-planning Identidade.
    /// </summary>
    public sealed class ObterSomaReferenciasMicroPlanejamento : Query<SomaReferenciasMicroPlanejamento>
    {
        public ObterSomaReferenciasMicroPlanejamento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
