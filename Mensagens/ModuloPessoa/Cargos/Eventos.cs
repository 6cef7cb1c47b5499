using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos
{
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

    public sealed class CargoDescadastrado : EventMessage
    {
        public CargoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class CargoJaExiste : EventMessage
    {
        public CargoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class CargoNaoEncontrado : EventMessage
    {
        public CargoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NaoPermitidoDescadastrarCargoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarCargoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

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

    public sealed class NomeCargoJaExiste : EventMessage
    {
        public NomeCargoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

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
