using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos
{
    /// <summary>
    /// Makes a person one of those responsible for a role.
    /// </summary>
    public sealed class AdicionarResponsavelCargo : Command
    {
        public AdicionarResponsavelCargo(int identidadeCargo, int identidadePessoa)
        {
            IdentidadeCargo = identidadeCargo;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeCargo { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Renames a role.
    /// </summary>
    public sealed class AlterarNomeCargo : Command
    {
        public AlterarNomeCargo(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Registers a role under a new identity.
    /// </summary>
    public class CadastrarCargo : Command
    {
        public CadastrarCargo(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Registers a role under the identity the caller gives.
    /// </summary>
    public sealed class CadastrarCargoComIdentidade : CadastrarCargo
    {
        public CadastrarCargoComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Unregisters a role that nothing refers to.
    /// </summary>
    public sealed class DescadastrarCargo : Command
    {
        public DescadastrarCargo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Removes a person from those responsible for a role.
    /// </summary>
    public sealed class RemoverResponsavelCargo : Command
    {
        public RemoverResponsavelCargo(int identidadeCargo, int identidadePessoa)
        {
            IdentidadeCargo = identidadeCargo;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeCargo { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Asks how many stored records refer to a role.
    /// </summary>
    public sealed class ObterSomaReferenciasCargo : Query<SomaReferenciasCargo>
    {
        public ObterSomaReferenciasCargo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
