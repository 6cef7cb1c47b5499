using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes
{
    /// <summary>
    /// Makes a person one of those in charge of a field.
    /// </summary>
    public sealed class AdicionarResponsavelTalhao : Command
    {
        public AdicionarResponsavelTalhao(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Changes the area of a field, in hectares; null clears it.
    /// </summary>
    public sealed class AlterarAreaTalhao : Command
    {
        public AlterarAreaTalhao(int identidade, float? novaArea)
        {
            Identidade = identidade;
            NovaArea = novaArea;
        }

        public int Identidade { get; }

        public float? NovaArea { get; }
    }

    /// <summary>
    /// Changes the contour of a field; null clears it.
    /// </summary>
    public sealed class AlterarContornoTalhao : Command
    {
        public AlterarContornoTalhao(int identidade, double[][] novoContorno)
        {
            Identidade = identidade;
            NovoContorno = novoContorno;
        }

        public int Identidade { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }
    }

    /// <summary>
    /// Renames a field.
    /// </summary>
    public sealed class AlterarNomeTalhao : Command
    {
        public AlterarNomeTalhao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Changes the whole of a field: name, area, contour.
    /// </summary>
    public sealed class AlterarTalhao : Command
    {
        public AlterarTalhao(int identidade, string novoNome, float? novaArea, double[][] novoContorno)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovaArea = novaArea;
            NovoContorno = novoContorno;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public float? NovaArea { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }
    }

    /// <summary>
    /// Registers a field under a new identity.
    /// </summary>
    public class CadastrarTalhao : Command
    {
        public CadastrarTalhao(int identidadeBloco, string nome, float? area, double[][] contorno)
        {
            IdentidadeBloco = identidadeBloco;
            Nome = nome;
            Area = area;
            Contorno = contorno;
        }

        /// <summary>The block the field lies in.</summary>
        public int IdentidadeBloco { get; }

        public string Nome { get; }

        /// <summary>In hectares; null when not known.</summary>
        public float? Area { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] Contorno { get; }
    }

    /// <summary>
    /// Registers a field under the identity given.
    /// </summary>
    public sealed class CadastrarTalhaoComIdentidade : CadastrarTalhao
    {
        public CadastrarTalhaoComIdentidade(int identidade, int identidadeBloco, string nome, float? area = null, double[][] contorno = null)
            : base(identidadeBloco, nome, area, contorno)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Removes a field, when nothing refers to it.
    /// </summary>
    public sealed class DescadastrarTalhao : Command
    {
        public DescadastrarTalhao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Takes a person off those in charge of a field.
    /// </summary>
    public sealed class RemoverResponsavelTalhao : Command
    {
        public RemoverResponsavelTalhao(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Asks how many records refer to a field.
    /// </summary>
    public sealed class ObterSomaReferenciasTalhao : Query<SomaReferenciasTalhao>
    {
        public ObterSomaReferenciasTalhao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
