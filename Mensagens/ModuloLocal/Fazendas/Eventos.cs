using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos
{
    /// <summary>
    /// No fazenda has the identity given.
    /// </summary>
    public sealed class FazendaNaoEncontrada : EventMessage
    {
        public FazendaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A farm with the identity given exists already.
    /// </summary>
    public sealed class FazendaJaExiste : EventMessage
    {
        public FazendaJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A farm with that name exists already.
    /// </summary>
    public sealed class NomeFazendaJaExiste : EventMessage
    {
        public NomeFazendaJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A farm was registered.
    /// </summary>
    public sealed class FazendaCadastrada : EventMessage
    {
        public FazendaCadastrada(int identidade, string nome, int empresa, float? area, double[][] contorno)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
            Area = area;
            Contorno = contorno;
        }

        public int Identidade { get; }

        public string Nome { get; }

        /// <summary>The company the farm belongs to.</summary>
        public int Empresa { get; }

        /// <summary>In hectares; null when not known.</summary>
        public float? Area { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] Contorno { get; }
    }

    /// <summary>
    /// A farm was removed.
    /// </summary>
    public sealed class FazendaDescadastrada : EventMessage
    {
        public FazendaDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A farm was not removed: other records refer to it.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarFazendaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarFazendaComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A farm was renamed.
    /// </summary>
    public sealed class NomeFazendaAlterado : EventMessage
    {
        public NomeFazendaAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// The area of a farm changed.
    /// </summary>
    public sealed class AreaFazendaAlterada : EventMessage
    {
        public AreaFazendaAlterada(int identidade, float? novaArea)
        {
            Identidade = identidade;
            NovaArea = novaArea;
        }

        public int Identidade { get; }

        /// <summary>In hectares; null when cleared.</summary>
        public float? NovaArea { get; }
    }

    /// <summary>
    /// The contour of a farm changed.
    /// </summary>
    public sealed class ContornoFazendaAlterado : EventMessage
    {
        public ContornoFazendaAlterado(int identidade, double[][] novoContorno)
        {
            Identidade = identidade;
            NovoContorno = novoContorno;
        }

        public int Identidade { get; }

        /// <summary>The points of the contour in order, each its coordinates; null when not known.</summary>
        public double[][] NovoContorno { get; }
    }

    /// <summary>
    /// A person was put in charge of a farm.
    /// </summary>
    public sealed class ResponsavelFazendaAdicionado : EventMessage
    {
        public ResponsavelFazendaAdicionado(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A person was taken off those in charge of a farm.
    /// </summary>
    public sealed class ResponsavelFazendaRemovido : EventMessage
    {
        public ResponsavelFazendaRemovido(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        /// <summary>The person in charge.</summary>
        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A farm was moved to another company.
    /// </summary>
    public sealed class EmpresaFazendaReassociada : EventMessage
    {
        public EmpresaFazendaReassociada(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }
}
