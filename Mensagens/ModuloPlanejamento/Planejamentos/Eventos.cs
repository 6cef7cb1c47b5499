/*
 * Immutable event messages for plannings, each deriving from EventMessage and read through
 * get-only properties. They cover a failed lookup, identity and name clashes, registration, a
 * rename, responsible people added or removed, and refused or completed removal. There is no
 * short-name event, matching the commands. The responsible-person events call the planning id
 * IdentidadePlanejamento, while the others call it Identidade.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos
{
    public sealed class PlanejamentoNaoEncontrado : EventMessage
    {
        public PlanejamentoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Reports a clash on the int Identidade, unlike NomePlanejamentoJaExiste, which carries only
    /// the name string.
    /// </summary>
    public sealed class PlanejamentoJaExiste : EventMessage
    {
        public PlanejamentoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Carries only the clashing name, so it does not say which planning already holds it.
    /// </summary>
    public sealed class NomePlanejamentoJaExiste : EventMessage
    {
        public NomePlanejamentoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Holds the whole registered state of a planning: its id and its name.
    /// </summary>
    public sealed class PlanejamentoCadastrado : EventMessage
    {
        public PlanejamentoCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    public sealed class NomePlanejamentoAlterado : EventMessage
    {
        public NomePlanejamentoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Pairs IdentidadePlanejamento with IdentidadePessoa, the same shape as
    /// ResponsavelPlanejamentoRemovido and the matching commands.
    /// </summary>
    public sealed class ResponsavelPlanejamentoAdicionado : EventMessage
    {
        public ResponsavelPlanejamentoAdicionado(int identidadePlanejamento, int identidadePessoa)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class ResponsavelPlanejamentoRemovido : EventMessage
    {
        public ResponsavelPlanejamentoRemovido(int identidadePlanejamento, int identidadePessoa)
        {
            IdentidadePlanejamento = identidadePlanejamento;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadePlanejamento { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Carries only the planning Identidade, with no count of the records that refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarPlanejamentoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarPlanejamentoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Carries only the Identidade, so the removed planning's name cannot be read from it.
    /// </summary>
    public sealed class PlanejamentoDescadastrado : EventMessage
    {
        public PlanejamentoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
