using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos
{
    /// <summary>Changes a device's name, company and work front (none when NovaFrenteTrabalho is null) at once.</summary>
    public sealed class AlterarDispositivo : Command
    {
        public AlterarDispositivo(int identidade, string novoNome, int novaEmpresa, int? novaFrenteTrabalho)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovaEmpresa = novaEmpresa;
            NovaFrenteTrabalho = novaFrenteTrabalho;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public int NovaEmpresa { get; }

        public int? NovaFrenteTrabalho { get; }
    }

    public sealed class AlterarNomeDispositivo : Command
    {
        public AlterarNomeDispositivo(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Puts a device on a work front, or takes it off one when NovaFrenteTrabalho is null.</summary>
    public sealed class AlterarFrenteTrabalhoDispositivo : Command
    {
        public AlterarFrenteTrabalhoDispositivo(int identidade, int? novaFrenteTrabalho)
        {
            Identidade = identidade;
            NovaFrenteTrabalho = novaFrenteTrabalho;
        }

        public int Identidade { get; }

        public int? NovaFrenteTrabalho { get; }
    }

    /// <summary>Registers a device of a company, on a work front unless FrenteTrabalho is null.</summary>
    public class CadastrarDispositivo : Command
    {
        public CadastrarDispositivo(int empresa, string nome, int? frenteTrabalho)
        {
            Empresa = empresa;
            Nome = nome;
            FrenteTrabalho = frenteTrabalho;
        }

        public int Empresa { get; }

        public string Nome { get; }

        public int? FrenteTrabalho { get; }
    }

    /// <summary>Registers a device under the identity the caller gives.</summary>
    public sealed class CadastrarDispositivoComIdentidade : CadastrarDispositivo
    {
        public CadastrarDispositivoComIdentidade(int identidade, int empresa, string nome, int? frenteTrabalho)
            : base(empresa, nome, frenteTrabalho)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarDispositivo : Command
    {
        public DescadastrarDispositivo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class ReassociarEmpresaDispositivo : Command
    {
        public ReassociarEmpresaDispositivo(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>Asks how many stored records refer to the device.</summary>
    public sealed class ObterSomaReferenciasDispositivo : Query<SomaReferenciasDispositivo>
    {
        public ObterSomaReferenciasDispositivo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
