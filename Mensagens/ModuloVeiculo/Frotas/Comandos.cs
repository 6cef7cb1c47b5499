/*
 * Defines immutable command messages that ask for changes to fleets, plus a query for how many
 * records refer to one. Each sets its read-only properties once in its constructor. Registering
 * comes in two forms: CadastrarFrotaComIdentidade adds a caller-chosen identity on top of the name
 * and optional checklist of CadastrarFrota. Responsible people are added and removed one at a
 * time, each keyed by a fleet identity and a person identity rather than by a single Identidade.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas
{
    /// <summary>
    /// Unlike the other fleet commands, it names the fleet as IdentidadeFrota and pairs it with the
    /// identity of the person to be made responsible.
    /// </summary>
    public sealed class AdicionarResponsavelFrota : Command
    {
        public AdicionarResponsavelFrota(int identidadeFrota, int identidadePessoa)
        {
            IdentidadeFrota = identidadeFrota;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrota { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class AlterarNomeFrota : Command
    {
        public AlterarNomeFrota(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Registers a fleet, following a vehicle checklist unless ChecklistVeiculo is null.</summary>
    public class CadastrarFrota : Command
    {
        /// <summary>
        /// Leaving out checklistVeiculo builds a command with no checklist, since the default is
        /// null.
        /// </summary>
        public CadastrarFrota(string nome, int? checklistVeiculo = null)
        {
            Nome = nome;
            ChecklistVeiculo = checklistVeiculo;
        }

        public string Nome { get; }

        public int? ChecklistVeiculo { get; }
    }

    /// <summary>Registers a fleet under the identity the caller gives.</summary>
    public sealed class CadastrarFrotaComIdentidade : CadastrarFrota
    {
        /// <summary>
        /// The optional checklist goes straight to the base constructor, so its default of null
        /// applies here too and only the identity is added.
        /// </summary>
        public CadastrarFrotaComIdentidade(int identidade, string nome, int? checklistVeiculo = null)
            : base(nome, checklistVeiculo)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarFrota : Command
    {
        public DescadastrarFrota(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Sets the vehicle checklist of a fleet, or clears it when NovoChecklistVeiculo is null.</summary>
    public sealed class ReassociarChecklistVeiculo : Command
    {
        public ReassociarChecklistVeiculo(int identidade, int? novoChecklistVeiculo)
        {
            Identidade = identidade;
            NovoChecklistVeiculo = novoChecklistVeiculo;
        }

        public int Identidade { get; }

        public int? NovoChecklistVeiculo { get; }
    }

    /// <summary>
    /// Uses the same fleet and person pair of identities as AdicionarResponsavelFrota, in the same
    /// order.
    /// </summary>
    public sealed class RemoverResponsavelFrota : Command
    {
        public RemoverResponsavelFrota(int identidadeFrota, int identidadePessoa)
        {
            IdentidadeFrota = identidadeFrota;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrota { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>Asks how many stored records refer to the fleet.</summary>
    public sealed class ObterSomaReferenciasFrota : Query<SomaReferenciasFrota>
    {
        public ObterSomaReferenciasFrota(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
