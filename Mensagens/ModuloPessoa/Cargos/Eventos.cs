using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos
{
    /// <summary>
    /// A role was registered.
    /// </summary>
    public sealed class CargoCadastrado : EventMessage
    {
        public CargoCadastrado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// A role was unregistered.
    /// </summary>
    public sealed class CargoDescadastrado : EventMessage
    {
        public CargoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A role with this identity already exists.
    /// </summary>
    public sealed class CargoJaExiste : EventMessage
    {
        public CargoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// No role has this identity.
    /// </summary>
    public sealed class CargoNaoEncontrado : EventMessage
    {
        public CargoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A role that other records refer to was not unregistered.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarCargoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarCargoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A role was renamed.
    /// </summary>
    public sealed class NomeCargoAlterado : EventMessage
    {
        public NomeCargoAlterado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Another role already has this name.
    /// </summary>
    public sealed class NomeCargoJaExiste : EventMessage
    {
        public NomeCargoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A person became one of those responsible for a role.
    /// </summary>
    public sealed class ResponsavelCargoAdicionado : EventMessage
    {
        public ResponsavelCargoAdicionado(int identidadeCargo, int identidadePessoa)
        {
            IdentidadeCargo = identidadeCargo;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeCargo { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A person is no longer one of those responsible for a role.
    /// </summary>
    public sealed class ResponsavelCargoRemovido : EventMessage
    {
        public ResponsavelCargoRemovido(int identidadeCargo, int identidadePessoa)
        {
            IdentidadeCargo = identidadeCargo;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeCargo { get; }

        public int IdentidadePessoa { get; }
    }
}
