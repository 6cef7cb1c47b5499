using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos
{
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

    public sealed class EmpresaDescadastrada : EventMessage
    {
        public EmpresaDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class EmpresaJaExiste : EventMessage
    {
        public EmpresaJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class EmpresaNaoEncontrada : EventMessage
    {
        public EmpresaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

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

    public sealed class ImagemEmpresaRemovida : EventMessage
    {
        public ImagemEmpresaRemovida(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NaoPermitidoDescadastrarEmpresaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarEmpresaComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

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

    public sealed class NomeEmpresaJaExiste : EventMessage
    {
        public NomeEmpresaJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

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
