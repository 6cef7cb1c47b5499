using System.Collections.Immutable;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas
{
    /// <summary>
    /// Makes a person one of those responsible for a company.
    /// </summary>
    public sealed class AdicionarResponsavelEmpresa : Command
    {
        public AdicionarResponsavelEmpresa(int identidadeEmpresa, int identidadePessoa)
        {
            IdentidadeEmpresa = identidadeEmpresa;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeEmpresa { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Replaces the contact details of a company; a null field clears it.
    /// </summary>
    public sealed class AlterarContatoEmpresa : Command
    {
        public AlterarContatoEmpresa(int identidade, string pais, string estado, string cidade)
        {
            Identidade = identidade;
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
        }

        public int Identidade { get; }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }
    }

    /// <summary>
    /// Changes several details of a company at once, each through its own command.
    /// </summary>
    public sealed class AlterarEmpresa : Command
    {
        public AlterarEmpresa(int identidade, string novoNome, string pais, string estado, string cidade)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }
    }

    /// <summary>
    /// Replaces the picture of a company; an empty picture removes it.
    /// </summary>
    public sealed class AlterarImagemEmpresa : Command
    {
        public AlterarImagemEmpresa(int identidade, ImmutableArray<byte> imagem)
        {
            Identidade = identidade;
            Imagem = imagem;
        }

        public int Identidade { get; }

        public ImmutableArray<byte> Imagem { get; }
    }

    /// <summary>
    /// Renames a company.
    /// </summary>
    public sealed class AlterarNomeEmpresa : Command
    {
        public AlterarNomeEmpresa(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Registers a company under a new identity.
    /// </summary>
    public class CadastrarEmpresa : Command
    {
        public CadastrarEmpresa(string nome, string pais, string estado, string cidade)
        {
            Nome = nome;
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
        }

        public string Nome { get; }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }
    }

    /// <summary>
    /// Registers a company under the identity the caller gives.
    /// </summary>
    public sealed class CadastrarEmpresaComIdentidade : CadastrarEmpresa
    {
        public CadastrarEmpresaComIdentidade(int identidade, string nome, string pais, string estado, string cidade)
            : base(nome, pais, estado, cidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Unregisters a company that nothing refers to.
    /// </summary>
    public sealed class DescadastrarEmpresa : Command
    {
        public DescadastrarEmpresa(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Removes a person from those responsible for a company.
    /// </summary>
    public sealed class RemoverResponsavelEmpresa : Command
    {
        public RemoverResponsavelEmpresa(int identidadeEmpresa, int identidadePessoa)
        {
            IdentidadeEmpresa = identidadeEmpresa;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeEmpresa { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Asks how many stored records refer to a company.
    /// </summary>
    public sealed class ObterSomaReferenciasEmpresa : Query<SomaReferenciasEmpresa>
    {
        public ObterSomaReferenciasEmpresa(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
