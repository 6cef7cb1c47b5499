/*
 * Defines immutable event messages about fleets, each deriving from EventMessage with read-only
 * properties set once in its constructor. Change events carry the fleet identity with any new
 * values. Refusals carry the identity, or for NomeFrotaJaExiste only the name that clashed.
 * Responsible-person events are keyed by a fleet identity and a person identity rather than a
 * single identity, matching the commands that add and remove responsible people.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos
{
    /// <summary>
    /// Carries the identity and the name only; the checklist given in CadastrarFrota is not among
    /// its fields.
    /// </summary>
    public sealed class FrotaCadastrada : EventMessage
    {
        public FrotaCadastrada(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    public sealed class FrotaJaExiste : EventMessage
    {
        public FrotaJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class FrotaNaoEncontrada : EventMessage
    {
        public FrotaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class FrotaDescadastrada : EventMessage
    {
        public FrotaDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Holds no reference count; ObterSomaReferenciasFrota is the query that asks for that number.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarFrotaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarFrotaComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NomeFrotaAlterado : EventMessage
    {
        public NomeFrotaAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Holds the clashing name with no fleet identity.
    /// </summary>
    public sealed class NomeFrotaJaExiste : EventMessage
    {
        public NomeFrotaJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Field names and order match AdicionarResponsavelFrota: the fleet identity first, then the
    /// person identity.
    /// </summary>
    public sealed class ResponsavelFrotaAdicionado : EventMessage
    {
        public ResponsavelFrotaAdicionado(int identidadeFrota, int identidadePessoa)
        {
            IdentidadeFrota = identidadeFrota;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrota { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Has the same fields as ResponsavelFrotaAdicionado, so only the type tells an addition from a
    /// removal.
    /// </summary>
    public sealed class ResponsavelFrotaRemovido : EventMessage
    {
        public ResponsavelFrotaRemovido(int identidadeFrota, int identidadePessoa)
        {
            IdentidadeFrota = identidadeFrota;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrota { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>A fleet's vehicle checklist changed; NovoChecklistVeiculo is null when it was cleared.</summary>
    public sealed class ChecklistVeiculoReassociado : EventMessage
    {
        public ChecklistVeiculoReassociado(int identidade, int? novoChecklistVeiculo)
        {
            Identidade = identidade;
            NovoChecklistVeiculo = novoChecklistVeiculo;
        }

        public int Identidade { get; }

        public int? NovoChecklistVeiculo { get; }
    }
}
