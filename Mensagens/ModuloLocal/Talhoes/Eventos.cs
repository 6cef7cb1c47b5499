using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos
{
    /// <summary>
    /// No talhao has the identity given.
    /// </summary>
    public sealed class TalhaoNaoEncontrado : EventMessage
    {
        public TalhaoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A field with the identity given exists already.
    /// </summary>
    public sealed class TalhaoJaExiste : EventMessage
    {
        public TalhaoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A field with that name exists already.
    /// </summary>
    public sealed class NomeTalhaoJaExiste : EventMessage
    {
        public NomeTalhaoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A field was registered.
    /// </summary>
    public sealed class TalhaoCadastrado : EventMessage
    {
        public TalhaoCadastrado(int identidadeBloco, int identidade, string nome, float? area, double[][] contorno)
        {
            IdentidadeBloco = identidadeBloco;
            Identidade = identidade;
            Nome = nome;
            Area = area;
            Contorno = contorno;
        }

        /// <summary>The block the field lies in.</summary>
        public int IdentidadeBloco { get; }

        public int Identidade { get; }

        public string Nome { get; }

        /// <summary>In hectares; null when not known.</summary>
        public float? Area { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] Contorno { get; }
    }

    /// <summary>
    /// A field was removed.
    /// </summary>
    public sealed class TalhaoDescadastrado : EventMessage
    {
        public TalhaoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A field was not removed: other records refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarTalhaoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarTalhaoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A field was renamed.
    /// </summary>
    public sealed class NomeTalhaoAlterado : EventMessage
    {
        public NomeTalhaoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// The area of a field changed.
    /// </summary>
    public sealed class AreaTalhaoAlterada : EventMessage
    {
        public AreaTalhaoAlterada(int identidade, float? novaArea)
        {
            Identidade = identidade;
            NovaArea = novaArea;
        }

        public int Identidade { get; }

        /// <summary>In hectares; null when cleared.</summary>
        public float? NovaArea { get; }
    }

    /// <summary>
    /// The contour of a field changed.
    /// </summary>
    public sealed class ContornoTalhaoAlterado : EventMessage
    {
        public ContornoTalhaoAlterado(int identidade, double[][] novoContorno)
        {
            Identidade = identidade;
            NovoContorno = novoContorno;
        }

        public int Identidade { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }
    }

    /// <summary>
    /// A person was put in charge of a field.
    /// </summary>
    public sealed class ResponsavelTalhaoAdicionado : EventMessage
    {
        public ResponsavelTalhaoAdicionado(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A person was taken off those in charge of a field.
    /// </summary>
    public sealed class ResponsavelTalhaoRemovido : EventMessage
    {
        public ResponsavelTalhaoRemovido(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }
}
