using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos
{
    /// <summary>
    /// Makes a person one of those in charge of a block.
    /// </summary>
    public sealed class AdicionarResponsavelBloco : Command
    {
        public AdicionarResponsavelBloco(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Changes the area of a block, in hectares; null clears it.
    /// </summary>
    public sealed class AlterarAreaBloco : Command
    {
        public AlterarAreaBloco(int identidade, float? novaArea)
        {
            Identidade = identidade;
            NovaArea = novaArea;
        }

        public int Identidade { get; }

        public float? NovaArea { get; }
    }

    /// <summary>
    /// Changes the contour of a block; null clears it.
    /// </summary>
    public sealed class AlterarContornoBloco : Command
    {
        public AlterarContornoBloco(int identidade, double[][] novoContorno)
        {
            Identidade = identidade;
            NovoContorno = novoContorno;
        }

        public int Identidade { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }
    }

    /// <summary>
    /// Renames a block.
    /// </summary>
    public sealed class AlterarNomeBloco : Command
    {
        public AlterarNomeBloco(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Changes the whole of a block: name, area, contour.
    /// </summary>
    public sealed class AlterarBloco : Command
    {
        public AlterarBloco(int identidade, string novoNome, float? novaArea, double[][] novoContorno)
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
    /// Registers a block under a new identity.
    /// </summary>
    public class CadastrarBloco : Command
    {
        public CadastrarBloco(int identidadeFazenda, string nome, float? area, double[][] contorno)
        {
            IdentidadeFazenda = identidadeFazenda;
            Nome = nome;
            Area = area;
            Contorno = contorno;
        }

        /// <summary>The farm the block lies in.</summary>
        public int IdentidadeFazenda { get; }

        public string Nome { get; }

        /// <summary>In hectares; null when not known.</summary>
        public float? Area { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] Contorno { get; }
    }

    /// <summary>
    /// Registers a block under the identity given.
    /// </summary>
    public sealed class CadastrarBlocoComIdentidade : CadastrarBloco
    {
        public CadastrarBlocoComIdentidade(int identidade, int identidadeFazenda, string nome, float? area = null, double[][] contorno = null)
            : base(identidadeFazenda, nome, area, contorno)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Removes a block, when nothing refers to it.
    /// </summary>
    public sealed class DescadastrarBloco : Command
    {
        public DescadastrarBloco(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Takes a person off those in charge of a block.
    /// </summary>
    public sealed class RemoverResponsavelBloco : Command
    {
        public RemoverResponsavelBloco(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Asks how many records refer to a block.
    /// </summary>
    public sealed class ObterSomaReferenciasBloco : Query<SomaReferenciasBloco>
    {
        public ObterSomaReferenciasBloco(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
