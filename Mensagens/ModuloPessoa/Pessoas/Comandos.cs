/*
 * Immutable command messages that register, change, move and unregister a person, plus one query
 * that asks how many stored records refer to a person. Each class takes all of its values in the
 * constructor and exposes them through get-only properties, so a message cannot change after it is
 * built. A person is named by an int Identidade, and the related company and role by int
 * identities. CadastrarPessoaComIdentidade derives from CadastrarPessoa, so any code that accepts
 * a CadastrarPessoa also accepts the variant with a caller-chosen identity.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas
{
    /// <summary>
    /// Replaces the contact details of a person; a null field clears it.
    /// </summary>
    public sealed class AlterarContatoPessoa : Command
    {
        /// <summary>
        /// The six strings together form the full replacement set and are stored as given, with no
        /// check here. A caller that changes only the email must still pass the other five current
        /// values, or those are replaced too.
        /// </summary>
        public AlterarContatoPessoa(int identidade, string pais, string estado, string cidade, string email, string telefonePrincipal, string telefoneSecundario)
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
    /// Changes the language of a person; a null language clears it.
    /// </summary>
    public sealed class AlterarIdiomaPessoa : Command
    {
        public AlterarIdiomaPessoa(int identidade, string idioma)
        {
            Identidade = identidade;
            Idioma = idioma;
        }

        public int Identidade { get; }

        public string Idioma { get; }
    }

    /// <summary>
    /// Changes the access level of a person.
    /// </summary>
    public sealed class AlterarNivelAcessoPessoa : Command
    {
        /// <summary>
        /// NovoNivelAcesso is an enum, so an int cast outside Operador, Gestor and Administrador
        /// can still reach this constructor, because nothing here checks the value.
        /// </summary>
        public AlterarNivelAcessoPessoa(int identidade, NivelAcesso novoNivelAcesso)
        {
            Identidade = identidade;
            NovoNivelAcesso = novoNivelAcesso;
        }

        public int Identidade { get; }

        public NivelAcesso NovoNivelAcesso { get; }
    }

    /// <summary>
    /// Renames a person.
    /// </summary>
    public sealed class AlterarNomePessoa : Command
    {
        public AlterarNomePessoa(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Changes several details of a person at once, each through its own command.
    /// </summary>
    public sealed class AlterarPessoa : Command
    {
        /// <summary>
        /// Carries the fields of the narrower commands in one message: NovoNome for
        /// AlterarNomePessoa, the six contact strings for AlterarContatoPessoa, Idioma for
        /// AlterarIdiomaPessoa, NivelAcesso for AlterarNivelAcessoPessoa, and NovaEmpresa and
        /// NovoCargo as the identities for ReassociarEmpresaPessoa and ReassociarCargoPessoa. Every
        /// field is stored as given.
        /// </summary>
        public AlterarPessoa(int identidade, string novoNome, string pais, string estado, string cidade, string email, string telefonePrincipal, string telefoneSecundario, string idioma, NivelAcesso nivelAcesso, int novaEmpresa, int novoCargo)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
            Email = email;
            TelefonePrincipal = telefonePrincipal;
            TelefoneSecundario = telefoneSecundario;
            Idioma = idioma;
            NivelAcesso = nivelAcesso;
            NovaEmpresa = novaEmpresa;
            NovoCargo = novoCargo;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }

        public string Email { get; }

        public string TelefonePrincipal { get; }

        public string TelefoneSecundario { get; }

        public string Idioma { get; }

        /// <summary>
        /// The property has the same name as the enum type NivelAcesso. C# resolves each use from
        /// context, so inside this class the name can stand for either the property or the type.
        /// </summary>
        public NivelAcesso NivelAcesso { get; }

        public int NovaEmpresa { get; }

        public int NovoCargo { get; }
    }

    /// <summary>
    /// Registers a person under a new identity.
    /// </summary>
    public class CadastrarPessoa : Command
    {
        /// <summary>
        /// Nome, IdentidadeEmpresa, IdentidadeCargo, NivelAcesso, Login and Senha come in the same
        /// order as the PessoaCadastrada event's parameters after its Identidade. That event can
        /// therefore be built from this command plus the identity given to the new person.
        /// </summary>
        public CadastrarPessoa(string nome, int identidadeEmpresa, int identidadeCargo, NivelAcesso nivelAcesso, string login, string senha)
        {
            Nome = nome;
            IdentidadeEmpresa = identidadeEmpresa;
            IdentidadeCargo = identidadeCargo;
            NivelAcesso = nivelAcesso;
            Login = login;
            Senha = senha;
        }

        public string Nome { get; }

        public int IdentidadeEmpresa { get; }

        public int IdentidadeCargo { get; }

        public NivelAcesso NivelAcesso { get; }

        public string Login { get; }

        public string Senha { get; }
    }

    /// <summary>
    /// Registers a person under the identity the caller gives.
    /// </summary>
    public sealed class CadastrarPessoaComIdentidade : CadastrarPessoa
    {
        /// <summary>
        /// The base constructor runs first and sets the six shared properties, and this constructor
        /// then adds only Identidade. Code that needs to tell the two registration messages apart
        /// has to test the runtime type.
        /// </summary>
        public CadastrarPessoaComIdentidade(int identidade, string nome, int identidadeEmpresa, int identidadeCargo, NivelAcesso nivelAcesso, string login, string senha)
            : base(nome, identidadeEmpresa, identidadeCargo, nivelAcesso, login, senha)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Registers a person and then, where given, their contact details and language.
    /// </summary>
    public sealed class CadastrarPessoaCompleta : Command
    {
        /// <summary>
        /// Its first six parameters match CadastrarPessoa in order, the next six match
        /// AlterarContatoPessoa after its identity, and the last matches AlterarIdiomaPessoa. It
        /// derives from Command, not from CadastrarPessoa, so code written for CadastrarPessoa does
        /// not receive it.
        /// </summary>
        public CadastrarPessoaCompleta(string nome, int identidadeEmpresa, int identidadeCargo, NivelAcesso nivelAcesso, string login, string senha, string pais, string estado, string cidade, string email, string telefonePrincipal, string telefoneSecundario, string idioma)
        {
            Nome = nome;
            IdentidadeEmpresa = identidadeEmpresa;
            IdentidadeCargo = identidadeCargo;
            NivelAcesso = nivelAcesso;
            Login = login;
            Senha = senha;
            Pais = pais;
            Estado = estado;
            Cidade = cidade;
            Email = email;
            TelefonePrincipal = telefonePrincipal;
            TelefoneSecundario = telefoneSecundario;
            Idioma = idioma;
        }

        public string Nome { get; }

        public int IdentidadeEmpresa { get; }

        public int IdentidadeCargo { get; }

        public NivelAcesso NivelAcesso { get; }

        public string Login { get; }

        public string Senha { get; }

        public string Pais { get; }

        public string Estado { get; }

        public string Cidade { get; }

        public string Email { get; }

        public string TelefonePrincipal { get; }

        public string TelefoneSecundario { get; }

        public string Idioma { get; }
    }

    /// <summary>
    /// Unregisters a person that nothing refers to.
    /// </summary>
    public sealed class DescadastrarPessoa : Command
    {
        public DescadastrarPessoa(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Moves a person to another role.
    /// </summary>
    public sealed class ReassociarCargoPessoa : Command
    {
        /// <summary>
        /// Only the person and the target role are carried, not the previous role, so whatever
        /// handles it must read the current role from stored state if it needs it.
        /// </summary>
        public ReassociarCargoPessoa(int identidade, int identidadeCargo)
        {
            Identidade = identidade;
            IdentidadeCargo = identidadeCargo;
        }

        public int Identidade { get; }

        public int IdentidadeCargo { get; }
    }

    /// <summary>
    /// Moves a person to another company.
    /// </summary>
    public sealed class ReassociarEmpresaPessoa : Command
    {
        /// <summary>
        /// Only the person and the target company are carried. The matching
        /// EmpresaPessoaReassociada event has the same two identities in the same order.
        /// </summary>
        public ReassociarEmpresaPessoa(int identidade, int identidadeEmpresa)
        {
            Identidade = identidade;
            IdentidadeEmpresa = identidadeEmpresa;
        }

        public int Identidade { get; }

        public int IdentidadeEmpresa { get; }
    }

    /// <summary>
    /// Resets the login of a person.
    /// </summary>
    public sealed class RedefinirLoginPessoa : Command
    {
        public RedefinirLoginPessoa(int identidade, string login)
        {
            Identidade = identidade;
            Login = login;
        }

        public int Identidade { get; }

        public string Login { get; }
    }

    /// <summary>
    /// Resets the password of a person.
    /// </summary>
    public sealed class RedefinirSenhaPessoa : Command
    {
        /// <summary>
        /// Senha is carried as given. The matching SenhaPessoaRedefinida event carries only the
        /// identity, so listeners to that event never receive the new password.
        /// </summary>
        public RedefinirSenhaPessoa(int identidade, string senha)
        {
            Identidade = identidade;
            Senha = senha;
        }

        public int Identidade { get; }

        public string Senha { get; }
    }

    /// <summary>
    /// Asks how many stored records refer to a person.
    /// </summary>
    public sealed class ObterSomaReferenciasPessoa : Query<SomaReferenciasPessoa>
    {
        /// <summary>
        /// The answer comes back as a SomaReferenciasPessoa whose long Total is the count of
        /// referring records. A Total of 0 means nothing refers to the person.
        /// </summary>
        public ObterSomaReferenciasPessoa(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
