using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos
{
    public sealed class CargoPessoaReassociado : EventMessage
    {
        public CargoPessoaReassociado(int identidade, int identidadeCargo)
        {
            Identidade = identidade;
            IdentidadeCargo = identidadeCargo;
        }

        public int Identidade { get; }

        public int IdentidadeCargo { get; }
    }

    public sealed class ContatoPessoaAlterado : EventMessage
    {
        public ContatoPessoaAlterado(int identidade, string pais, string estado, string cidade, string email, string telefonePrincipal, string telefoneSecundario)
        {
            Identidade = identidade;
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
            Email = email;
            TelefonePrincipal = telefonePrincipal;
            TelefoneSecundario = telefoneSecundario;
        }

        public int Identidade { get; }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }

        public string Email { get; }

        public string TelefonePrincipal { get; }

        public string TelefoneSecundario { get; }
    }

    public sealed class EmpresaPessoaReassociada : EventMessage
    {
        public EmpresaPessoaReassociada(int identidade, int identidadeEmpresa)
        {
            Identidade = identidade;
            IdentidadeEmpresa = identidadeEmpresa;
        }

        public int Identidade { get; }

        public int IdentidadeEmpresa { get; }
    }

    public sealed class IdiomaPessoaAlterado : EventMessage
    {
        public IdiomaPessoaAlterado(int identidade, string idioma)
        {
            Identidade = identidade;
            Idioma = idioma;
        }

        public int Identidade { get; }

        public string Idioma { get; }
    }

    public sealed class LoginUsuarioJaExiste : EventMessage
    {
        public LoginUsuarioJaExiste(string login)
        {
            Login = login;
        }

        public string Login { get; }
    }

    public sealed class NaoPermitidoCadastrarAdministrador : EventMessage
    {
        public NaoPermitidoCadastrarAdministrador()
        {
        }
    }

    public sealed class NaoPermitidoDescadastrarPessoaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarPessoaComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NivelAcessoPessoaAlterado : EventMessage
    {
        public NivelAcessoPessoaAlterado(int identidade, NivelAcesso nivelAcesso)
        {
            Identidade = identidade;
            NivelAcesso = nivelAcesso;
        }

        public int Identidade { get; }

        public NivelAcesso NivelAcesso { get; }
    }

    public sealed class NomePessoaAlterado : EventMessage
    {
        public NomePessoaAlterado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    public sealed class NomePessoaJaExiste : EventMessage
    {
        public NomePessoaJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class PessoaCadastrada : EventMessage
    {
        public PessoaCadastrada(int identidade, string nome, int identidadeEmpresa, int identidadeCargo, NivelAcesso nivelAcesso, string login, string senha)
        {
            Identidade = identidade;
            Nome = nome;
            IdentidadeEmpresa = identidadeEmpresa;
            IdentidadeCargo = identidadeCargo;
            NivelAcesso = nivelAcesso;
            Login = login;
            Senha = senha;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public int IdentidadeEmpresa { get; }

        public int IdentidadeCargo { get; }

        public NivelAcesso NivelAcesso { get; }

        public string Login { get; }

        public string Senha { get; }
    }

    public sealed class PessoaDescadastrada : EventMessage
    {
        public PessoaDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class PessoaJaExiste : EventMessage
    {
        public PessoaJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class PessoaNaoEncontrada : EventMessage
    {
        public PessoaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
