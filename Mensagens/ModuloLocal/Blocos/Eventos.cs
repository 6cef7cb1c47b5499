using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos
{
    /// <summary>
    /// No bloco has the identity given.
    /// </summary>
    public sealed class BlocoNaoEncontrado : EventMessage
    {
        public BlocoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A block with the identity given exists already.
    /// </summary>
    public sealed class BlocoJaExiste : EventMessage
    {
        public BlocoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A block with that name exists already.
    /// </summary>
    public sealed class NomeBlocoJaExiste : EventMessage
    {
        public NomeBlocoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A block was registered.
    /// </summary>
    public sealed class BlocoCadastrado : EventMessage
    {
        public BlocoCadastrado(int identidadeFazenda, int identidade, string nome, float? area, double[][] contorno)
        {
            IdentidadeFazenda = identidadeFazenda;
            Identidade = identidade;
            Nome = nome;
            Area = area;
            Contorno = contorno;
        }

        /// <summary>The farm the block lies in.</summary>
        public int IdentidadeFazenda { get; }

        public int Identidade { get; }

        public string Nome { get; }

        /// <summary>In hectares; null when not known.</summary>
        public float? Area { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] Contorno { get; }
    }

    /// <summary>
    /// A block was removed.
    /// </summary>
    public sealed class BlocoDescadastrado : EventMessage
    {
        public BlocoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A block was not removed: other records refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarBlocoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarBlocoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A block was renamed.
    /// </summary>
    public sealed class NomeBlocoAlterado : EventMessage
    {
        public NomeBlocoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// The area of a block changed.
    /// </summary>
    public sealed class AreaBlocoAlterada : EventMessage
    {
        public AreaBlocoAlterada(int identidade, float? novaArea)
        {
            Identidade = identidade;
            NovaArea = novaArea;
        }

        public int Identidade { get; }

        /// <summary>In hectares; null when cleared.</summary>
        public float? NovaArea { get; }
    }

    /// <summary>
    /// The contour of a block changed.
    /// </summary>
    public sealed class ContornoBlocoAlterado : EventMessage
    {
        public ContornoBlocoAlterado(int identidade, double[][] novoContorno)
        {
            Identidade = identidade;
            NovoContorno = novoContorno;
        }

        public int Identidade { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }
    }

    /// <summary>
    /// A person was put in charge of a block.
    /// </summary>
    public sealed class ResponsavelBlocoAdicionado : EventMessage
    {
        public ResponsavelBlocoAdicionado(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A person was taken off those in charge of a block.
    /// </summary>
    public sealed class ResponsavelBlocoRemovido : EventMessage
    {
        public ResponsavelBlocoRemovido(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }
}
