using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos
{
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

    public class CadastrarCargo : Command
    {
        public CadastrarCargo(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class CadastrarCargoComIdentidade : CadastrarCargo
    {
        public CadastrarCargoComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarCargo : Command
    {
        public DescadastrarCargo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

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

    public sealed class ObterSomaReferenciasCargo : Query<SomaReferenciasCargo>
    {
        public ObterSomaReferenciasCargo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
