/*
 * A person aggregate: the constructor sets identity, name, company, role, access level and
 * credential, while address, email, phones and language stay null until their methods set them.
 * Every change method compares the new value with the current one through Equals or ==. When they
 * match it keeps the state and returns NenhumaAlteracao; otherwise it assigns the value and
 * returns Vazia. Login and password live together in one CredencialPessoa record, which is
 * replaced as a whole on each change.
 */
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa
{
    /// <summary>
    /// A person of a company in a role: name, access level, credentials, contact and language.
    /// </summary>
    public sealed class Pessoa
    {
        public Pessoa(
            IdentidadePessoa identidade,
            NomeEntidade nome,
            IdentidadeEmpresa empresa,
            IdentidadeCargo cargo,
            NivelAcesso nivelAcesso,
            CredencialPessoa credencial)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
            Cargo = cargo;
            NivelAcesso = nivelAcesso;
            Credencial = credencial;
        }

        public IdentidadePessoa Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public IdentidadeEmpresa Empresa { get; private set; }

        public IdentidadeCargo Cargo { get; private set; }

        public NivelAcesso NivelAcesso { get; private set; }

        public CredencialPessoa Credencial { get; private set; }

        /// <summary>
        /// Null until AlterarEndereco sets it, and the same holds for Email, both phones and
        /// Idioma. Passing null while still unset returns NenhumaAlteracao, since Equals(null,
        /// null) is true.
        /// </summary>
        public EnderecoSimplificado Endereco { get; private set; }

        public Email Email { get; private set; }

        public NumeroTelefone TelefonePrincipal { get; private set; }

        public NumeroTelefone TelefoneSecundario { get; private set; }

        public Idioma Idioma { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarEmpresa(IdentidadeEmpresa empresa)
        {
            if (Equals(Empresa, empresa)) return DomainEventCollection.NenhumaAlteracao;
            Empresa = empresa;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarCargo(IdentidadeCargo cargo)
        {
            if (Equals(Cargo, cargo)) return DomainEventCollection.NenhumaAlteracao;
            Cargo = cargo;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarNivelAcesso(NivelAcesso nivelAcesso)
        {
            // The access level is an enum, so plain == is enough; setting Gestor twice returns
            // NenhumaAlteracao the second time.
            if (NivelAcesso == nivelAcesso) return DomainEventCollection.NenhumaAlteracao;
            NivelAcesso = nivelAcesso;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RedefinirLogin(LoginUsuario login)
        {
            // Reads Credencial.Login, so a credential must have been given to the constructor.
            if (Equals(Credencial.Login, login)) return DomainEventCollection.NenhumaAlteracao;
            // The with expression builds a new CredencialPessoa that keeps the current Senha and
            // takes the new Login, leaving the old record untouched.
            Credencial = Credencial with { Login = login };
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RedefinirSenha(SenhaUsuario senha)
        {
            if (Equals(Credencial.Senha, senha)) return DomainEventCollection.NenhumaAlteracao;
            // As with the login, a new record keeps the current Login and takes the new Senha.
            Credencial = Credencial with { Senha = senha };
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarEndereco(EnderecoSimplificado endereco)
        {
            if (Equals(Endereco, endereco)) return DomainEventCollection.NenhumaAlteracao;
            Endereco = endereco;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarEmail(Email email)
        {
            if (Equals(Email, email)) return DomainEventCollection.NenhumaAlteracao;
            Email = email;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Each phone has its own method and is compared only with its own slot, so the same number
        /// may be held as both principal and secondary.
        /// </summary>
        public DomainEventCollection AlterarTelefonePrincipal(NumeroTelefone telefone)
        {
            if (Equals(TelefonePrincipal, telefone)) return DomainEventCollection.NenhumaAlteracao;
            TelefonePrincipal = telefone;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarTelefoneSecundario(NumeroTelefone telefone)
        {
            if (Equals(TelefoneSecundario, telefone)) return DomainEventCollection.NenhumaAlteracao;
            TelefoneSecundario = telefone;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarIdioma(Idioma idioma)
        {
            // Idioma keeps its culture's canonical name, so a change from new Idioma("pt-BR") to
            // new Idioma("pt-br") compares equal and returns NenhumaAlteracao.
            if (Equals(Idioma, idioma)) return DomainEventCollection.NenhumaAlteracao;
            Idioma = idioma;
            return DomainEventCollection.Vazia;
        }
    }
}
