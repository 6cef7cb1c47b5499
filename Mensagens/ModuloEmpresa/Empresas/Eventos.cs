using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos
{
    /// <summary>
    /// The contact details of a company were replaced.
    /// </summary>
    public sealed class ContatoEmpresaAlterado : EventMessage
    {
        public ContatoEmpresaAlterado(int identidade, string pais, string estado, string cidade)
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
    /// A company was registered.
    /// </summary>
    public sealed class EmpresaCadastrada : EventMessage
    {
        public EmpresaCadastrada(int identidade, string nome, string pais, string estado, string cidade)
        {
            Identidade = identidade;
            Nome = nome;
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }
    }

    /// <summary>
    /// A company was unregistered.
    /// </summary>
    public sealed class EmpresaDescadastrada : EventMessage
    {
        public EmpresaDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A company with this identity already exists.
    /// </summary>
    public sealed class EmpresaJaExiste : EventMessage
    {
        public EmpresaJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// No company has this identity.
    /// </summary>
    public sealed class EmpresaNaoEncontrada : EventMessage
    {
        public EmpresaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// The picture of a company was replaced.
    /// </summary>
    public sealed class ImagemEmpresaAlterado : EventMessage
    {
        public ImagemEmpresaAlterado(int identidade, int largura, int altura, int tamanho)
        {
            Identidade = identidade;
            Largura = largura;
            Altura = altura;
            Tamanho = tamanho;
        }

        public int Identidade { get; }

        public int Largura { get; }

        public int Altura { get; }

        public int Tamanho { get; }
    }

    /// <summary>
    /// A picture was refused; it carries the reason.
    /// </summary>
    public sealed class ImagemEmpresaInvalida : EventMessage
    {
        public ImagemEmpresaInvalida(int identidade, string motivo)
        {
            Identidade = identidade;
            Motivo = motivo;
        }

        public int Identidade { get; }

        public string Motivo { get; }
    }

    /// <summary>
    /// The picture of a company was removed.
    /// </summary>
    public sealed class ImagemEmpresaRemovida : EventMessage
    {
        public ImagemEmpresaRemovida(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A company that other records refer to was not unregistered.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarEmpresaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarEmpresaComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A company was renamed.
    /// </summary>
    public sealed class NomeEmpresaAlterado : EventMessage
    {
        public NomeEmpresaAlterado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Another company already has this name.
    /// </summary>
    public sealed class NomeEmpresaJaExiste : EventMessage
    {
        public NomeEmpresaJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A person became one of those responsible for a company.
    /// </summary>
    public sealed class ResponsavelEmpresaAdicionado : EventMessage
    {
        public ResponsavelEmpresaAdicionado(int identidadeEmpresa, int identidadePessoa)
        {
            IdentidadeEmpresa = identidadeEmpresa;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeEmpresa { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A person is no longer one of those responsible for a company.
    /// </summary>
    public sealed class ResponsavelEmpresaRemovido : EventMessage
    {
        public ResponsavelEmpresaRemovido(int identidadeEmpresa, int identidadePessoa)
        {
            IdentidadeEmpresa = identidadeEmpresa;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeEmpresa { get; }

        public int IdentidadePessoa { get; }
    }
}
