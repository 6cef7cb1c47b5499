using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos
{
    /// <summary>
    /// A person was moved to another role.
    /// </summary>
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

    /// <summary>
    /// The contact details of a person were replaced.
    /// </summary>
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

    /// <summary>
    /// A person was moved to another company.
    /// </summary>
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

    /// <summary>
    /// The language of a person changed; it carries the culture name, or null.
    /// </summary>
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

    /// <summary>
    /// A person's login was reset.
    /// </summary>
    public sealed class LoginPessoaRedefinido : EventMessage
    {
        public LoginPessoaRedefinido(int identidade, string login)
        {
            Identidade = identidade;
            Login = login;
        }

        public int Identidade { get; }

        public string Login { get; }
    }

    /// <summary>
    /// Another person already signs in with this login.
    /// </summary>
    public sealed class LoginUsuarioJaExiste : EventMessage
    {
        public LoginUsuarioJaExiste(string login)
        {
            Login = login;
        }

        public string Login { get; }
    }

    /// <summary>
    /// A person cannot be registered as an administrator.
    /// </summary>
    public sealed class NaoPermitidoCadastrarAdministrador : EventMessage
    {
        public NaoPermitidoCadastrarAdministrador()
        {
        }
    }

    /// <summary>
    /// A person that other records refer to was not unregistered.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarPessoaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarPessoaComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// The access level of a person changed.
    /// </summary>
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

    /// <summary>
    /// A person was renamed.
    /// </summary>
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

    /// <summary>
    /// Another person already has this name.
    /// </summary>
    public sealed class NomePessoaJaExiste : EventMessage
    {
        public NomePessoaJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A person was registered.
    /// </summary>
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

    /// <summary>
    /// A person was unregistered.
    /// </summary>
    public sealed class PessoaDescadastrada : EventMessage
    {
        public PessoaDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A person with this identity already exists.
    /// </summary>
    public sealed class PessoaJaExiste : EventMessage
    {
        public PessoaJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// No person has this identity.
    /// </summary>
    public sealed class PessoaNaoEncontrada : EventMessage
    {
        public PessoaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A person's password was reset.
    /// </summary>
    public sealed class SenhaPessoaRedefinida : EventMessage
    {
        public SenhaPessoaRedefinida(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
