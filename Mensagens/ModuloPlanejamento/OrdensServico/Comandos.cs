/*
 * Immutable command and query messages for service orders, built through constructors and read
 * through get-only properties. The commands derive from Command, and the query derives from
 * Query<SomaReferenciasOrdemServico>, which ties it to that result type. A service order is
 * addressed by its int Identidade. A new one is placed under a micro-planning through
 * IdentidadeMicroPlanejamento, one level below CadastrarMicroPlanejamento, which names a planning.
 * The constructors check nothing, so null or empty names are stored as given.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico
{
    /// <summary>
    /// Links the person IdentidadePessoa to the service order Identidade;
    /// RemoverResponsavelOrdemServico carries the same pair.
    /// </summary>
    public sealed class AdicionarResponsavelOrdemServico : Command
    {
        public AdicionarResponsavelOrdemServico(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Sets both names in one message, while AlterarNomeOrdemServico and
    /// AlterarNomeCurtoOrdemServico each set one.
    /// </summary>
    public sealed class AlterarOrdemServico : Command
    {
        public AlterarOrdemServico(int identidade, string novoNome, string novoNomeCurto)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovoNomeCurto = novoNomeCurto;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public string NovoNomeCurto { get; }
    }

    public sealed class AlterarNomeOrdemServico : Command
    {
        public AlterarNomeOrdemServico(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class AlterarNomeCurtoOrdemServico : Command
    {
        public AlterarNomeCurtoOrdemServico(int identidade, string novoNomeCurto)
        {
            Identidade = identidade;
            NovoNomeCurto = novoNomeCurto;
        }

        public int Identidade { get; }

        public string NovoNomeCurto { get; }
    }

    /// <summary>
    /// Not sealed, because CadastrarOrdemServicoComIdentidade derives from it. It carries the
    /// parent micro-planning and the names, but no id and no date for the new order.
    /// </summary>
    public class CadastrarOrdemServico : Command
    {
        public CadastrarOrdemServico(int identidadeMicroPlanejamento, string nome, string nomeCurto)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            Nome = nome;
            NomeCurto = nomeCurto;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public string Nome { get; }

        public string NomeCurto { get; }
    }

    /// <summary>
    /// Adds a sender-chosen Identidade. Code that type-tests for CadastrarOrdemServico also matches
    /// this subclass, so it must test for this type first to tell the two apart.
    /// </summary>
    public sealed class CadastrarOrdemServicoComIdentidade : CadastrarOrdemServico
    {
        public CadastrarOrdemServicoComIdentidade(int identidade, int identidadeMicroPlanejamento, string nome, string nomeCurto)
            : base(identidadeMicroPlanejamento, nome, nomeCurto)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarOrdemServico : Command
    {
        public DescadastrarOrdemServico(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class RemoverResponsavelOrdemServico : Command
    {
        public RemoverResponsavelOrdemServico(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Its answer is a SomaReferenciasOrdemServico whose long Total belongs to the service order
    /// Identidade.
    /// </summary>
    public sealed class ObterSomaReferenciasOrdemServico : Query<SomaReferenciasOrdemServico>
    {
        public ObterSomaReferenciasOrdemServico(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
