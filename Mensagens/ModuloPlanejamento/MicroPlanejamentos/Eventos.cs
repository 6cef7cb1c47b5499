/*
 * Immutable event messages for micro-plannings, all deriving from EventMessage. They report failed
 * lookups, clashes on identity, name or short name, registration, renames, responsible people
 * added or removed, and refused or completed removal. Each event takes its data through its
 * constructor and exposes it through get-only properties. The two name-clash events carry only the
 * string that clashed and not the micro-planning that holds it. Every other event carries the int
 * Identidade.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos
{
    public sealed class MicroPlanejamentoNaoEncontrado : EventMessage
    {
        public MicroPlanejamentoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Reports a clash on the int Identidade, unlike the two name-clash events below, which carry
    /// only a string.
    /// </summary>
    public sealed class MicroPlanejamentoJaExiste : EventMessage
    {
        public MicroPlanejamentoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NomeMicroPlanejamentoJaExiste : EventMessage
    {
        public NomeMicroPlanejamentoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class NomeCurtoMicroPlanejamentoJaExiste : EventMessage
    {
        public NomeCurtoMicroPlanejamentoJaExiste(string nomeCurto)
        {
            NomeCurto = nomeCurto;
        }

        public string NomeCurto { get; }
    }

    /// <summary>
    /// Holds the full registered state, including the parent IdentidadePlanejamento. The
    /// constructor takes two ints and then two strings by position, so swapping the two ids, or the
    /// name and short name, would still compile.
    /// </summary>
    public sealed class MicroPlanejamentoCadastrado : EventMessage
    {
        public MicroPlanejamentoCadastrado(int identidade, int identidadePlanejamento, string nome, string nomeCurto)
        {
            Identidade = identidade;
            IdentidadePlanejamento = identidadePlanejamento;
            Nome = nome;
            NomeCurto = nomeCurto;
        }

        public int Identidade { get; }

        public int IdentidadePlanejamento { get; }

        public string Nome { get; }

        public string NomeCurto { get; }
    }

    /// <summary>
    /// This event and NomeCurtoMicroPlanejamentoAlterado each carry one new value; no event here
    /// carries both names together.
    /// </summary>
    public sealed class NomeMicroPlanejamentoAlterado : EventMessage
    {
        public NomeMicroPlanejamentoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class NomeCurtoMicroPlanejamentoAlterado : EventMessage
    {
        public NomeCurtoMicroPlanejamentoAlterado(int identidade, string novoNomeCurto)
        {
            Identidade = identidade;
            NovoNomeCurto = novoNomeCurto;
        }

        public int Identidade { get; }

        public string NovoNomeCurto { get; }
    }

    /// <summary>
    /// Pairs the micro-planning Identidade with the person's IdentidadePessoa, in the same shape as
    /// ResponsavelMicroPlanejamentoRemovido.
    /// </summary>
    public sealed class ResponsavelMicroPlanejamentoAdicionado : EventMessage
    {
        public ResponsavelMicroPlanejamentoAdicionado(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class ResponsavelMicroPlanejamentoRemovido : EventMessage
    {
        public ResponsavelMicroPlanejamentoRemovido(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Carries only the Identidade; it holds no count of the records that refer to the
    /// micro-planning.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarMicroPlanejamentoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarMicroPlanejamentoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Carries only the Identidade, so names and the parent planning cannot be read from it, unlike
    /// MicroPlanejamentoCadastrado.
    /// </summary>
    public sealed class MicroPlanejamentoDescadastrado : EventMessage
    {
        public MicroPlanejamentoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
