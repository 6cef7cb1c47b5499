using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas
{
    /// <summary>
    /// Makes a person one of those in charge of a farm.
    /// </summary>
    public sealed class AdicionarResponsavelFazenda : Command
    {
        public AdicionarResponsavelFazenda(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Changes the area of a farm, in hectares; null clears it.
    /// </summary>
    public sealed class AlterarAreaFazenda : Command
    {
        public AlterarAreaFazenda(int identidade, float? novaArea)
        {
            Identidade = identidade;
            NovaArea = novaArea;
        }

        public int Identidade { get; }

        public float? NovaArea { get; }
    }

    /// <summary>
    /// Changes the contour of a farm; null clears it.
    /// </summary>
    public sealed class AlterarContornoFazenda : Command
    {
        public AlterarContornoFazenda(int identidade, double[][] novoContorno)
        {
            Identidade = identidade;
            NovoContorno = novoContorno;
        }

        public int Identidade { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }
    }

    /// <summary>
    /// Renames a farm.
    /// </summary>
    public sealed class AlterarNomeFazenda : Command
    {
        public AlterarNomeFazenda(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Changes the whole of a farm: name, area, contour and company.
    /// </summary>
    public sealed class AlterarFazenda : Command
    {
        public AlterarFazenda(int identidade, string novoNome, float? novaArea, double[][] novoContorno, int novaEmpresa)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovaArea = novaArea;
            NovoContorno = novoContorno;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public float? NovaArea { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>
    /// Registers a farm under a new identity.
    /// </summary>
    public class CadastrarFazenda : Command
    {
        public CadastrarFazenda(string nome, int empresa, float? area, double[][] contorno)
        {
            Nome = nome;
            Empresa = empresa;
            Area = area;
            Contorno = contorno;
        }

        public string Nome { get; }

        /// <summary>The company the farm belongs to.</summary>
        public int Empresa { get; }

        /// <summary>In hectares; null when not known.</summary>
        public float? Area { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] Contorno { get; }
    }

    /// <summary>
    /// Registers a farm under the identity given.
    /// </summary>
    public sealed class CadastrarFazendaComIdentidade : CadastrarFazenda
    {
        public CadastrarFazendaComIdentidade(int identidade, string nome, int empresa, float? area = null, double[][] contorno = null)
            : base(nome, empresa, area, contorno)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Removes a farm, when nothing refers to it.
    /// </summary>
    public sealed class DescadastrarFazenda : Command
    {
        public DescadastrarFazenda(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Takes a person off those in charge of a farm.
    /// </summary>
    public sealed class RemoverResponsavelFazenda : Command
    {
        public RemoverResponsavelFazenda(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Moves a farm to another company.
    /// </summary>
    public sealed class ReassociarEmpresaFazenda : Command
    {
        public ReassociarEmpresaFazenda(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>
    /// Asks how many records refer to a farm.
    /// </summary>
    public sealed class ObterSomaReferenciasFazenda : Query<SomaReferenciasFazenda>
    {
        public ObterSomaReferenciasFazenda(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
