/*
 * Tests for the role (Cargo) and person (Pessoa) commands, each run against a new Sistema that is
 * disposed at the end. Every test first seeds the same companies, roles and person through Base.
 * It then sends commands with Enviar, or with Evento<T> when it expects an event of type T. It
 * checks the events that come back and reads the saved aggregates from Armazem. It also counts
 * Armazem.SaidaSincronizacao to show that commands which change nothing are not saved.
 */
using System;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.Eventos;
using Xunit;
using IdCargo = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo.IdentidadeCargo;
using IdPessoa = Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa.IdentidadePessoa;

namespace Tests
{
    public class ModuloPessoaTestes
    {
        /// <summary>
        /// Reads a role by its numeric identity and casts it; the tests expect null once the role
        /// has been deregistered, and the cast lets that null through.
        /// </summary>
        private static Cargo Ca(Sistema s, int id) => (Cargo)s.Armazem.Ler(typeof(Cargo), new IdCargo(id));
        private static Pessoa Pe(Sistema s, int id) => (Pessoa)s.Armazem.Ler(typeof(Pessoa), new IdPessoa(id));

        // Companies 1 and 2, roles 1 and 2, person 1 (company 1, role 1).
        private static void Base(Sistema s)
        {
            s.Enviar(new CadastrarEmpresa("Agro", null, null, null));
            s.Enviar(new CadastrarEmpresa("Agro B", null, null, null));
            s.Enviar(new CadastrarCargo("Gerente"));
            s.Enviar(new CadastrarCargo("Operador"));
            // Ana gets identity 1 because she is the first person, which is why later tests refer
            // to person 1.
            s.Evento<PessoaCadastrada>(new CadastrarPessoa("Ana", 1, 1, NivelAcesso.Gestor, "ana", "s1"));
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_cargo()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // Roles 1 and 2 already exist from Base, so the next generated role identity is 3.
                Assert.Equal((3, "Tecnico"), (s.Evento<CargoCadastrado>(new CadastrarCargo("Tecnico")) is var e ? (e.Identidade, e.Nome) : default));
                // An explicit identity of 7 is accepted even though 4 to 6 were never used.
                Assert.Equal(7, s.Evento<CargoCadastrado>(new CadastrarCargoComIdentidade(7, "Motorista")).Identidade);
                Assert.Equal("Tecnico II", s.Evento<NomeCargoAlterado>(new AlterarNomeCargo(3, "Tecnico II")).Nome);
                s.Evento<ResponsavelCargoAdicionado>(new AdicionarResponsavelCargo(3, 1));
                // Person 1 (Ana) is now the only responsible of role 3, as the single entry shows.
                Assert.Equal(("Tecnico II", 1), (Ca(s, 3).Nome.Valor, Ca(s, 3).Responsaveis.Single().Valor));
                s.Evento<ResponsavelCargoRemovido>(new RemoverResponsavelCargo(3, 1));
                Assert.Empty(Ca(s, 3).Responsaveis);
                s.Evento<CargoDescadastrado>(new DescadastrarCargo(3));
                Assert.Null(Ca(s, 3));
                // Once role 3 is deregistered, a later change to it answers with
                // CargoNaoEncontrado carrying the missing identity.
                Assert.Equal(3, s.Evento<CargoNaoEncontrado>(new AlterarNomeCargo(3, "X")).Identidade);
            }
        }

        [Fact]
        public void Cargo_recusa_duplicados_desconhecidos_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // Role names must be unique, both when creating (Gerente) and when renaming role 2
                // to an existing name.
                Assert.Equal("Gerente", s.Evento<NomeCargoJaExiste>(new CadastrarCargo("Gerente")).Nome);
                s.Evento<CargoJaExiste>(new CadastrarCargoComIdentidade(2, "Novo"));
                s.Evento<NomeCargoJaExiste>(new AlterarNomeCargo(2, "Gerente"));
                Assert.Equal("Operador", Ca(s, 2).Nome.Valor);
                // Snapshot of the outgoing sync queue, used to show which of the next commands led
                // to a save.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // Renaming role 2 to the name it already has, or removing a responsible it never
                // had, returns no events.
                Assert.Empty(s.Enviar(new AlterarNomeCargo(2, "Operador")));
                Assert.Empty(s.Enviar(new RemoverResponsavelCargo(2, 1)));
                s.Enviar(new AdicionarResponsavelCargo(2, 1));
                // Adding the same responsible a second time is a no-op, so across these four
                // commands the queue grows by exactly one, from the first add.
                Assert.Empty(s.Enviar(new AdicionarResponsavelCargo(2, 1)));
                Assert.Equal(saida + 1, s.Armazem.SaidaSincronizacao.Count);
                s.Evento<CargoNaoEncontrado>(new AdicionarResponsavelCargo(9, 1));
                s.Evento<CargoNaoEncontrado>(new RemoverResponsavelCargo(9, 1));
                s.Evento<CargoNaoEncontrado>(new DescadastrarCargo(9));
                // An unknown person (8) is reported with its identity whether it is being added or
                // removed.
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelCargo(2, 8)).Identidade);
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelCargo(2, 8)).Identidade);
                // Role 1 is person 1's.
                s.Evento<NaoPermitidoDescadastrarCargoComSubordinados>(new DescadastrarCargo(1));
                // The refused deregistration leaves role 1 in place.
                Assert.NotNull(Ca(s, 1));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_pessoa()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // Bia becomes person 2, after Ana. The complete registration returns the main
                // event followed by one event for each optional part that was filled in.
                var ev = s.Enviar(new CadastrarPessoaCompleta("Bia", 1, 2, NivelAcesso.Operador, "bia", "s2",
                    "Brasil", "SP", "Campinas", "bia@x.com", "+55 19 99999-0000", null, "pt-br"));
                var c = Assert.IsType<PessoaCadastrada>(ev[0]);
                Assert.Equal((2, "Bia", 1, 2, NivelAcesso.Operador, "bia", "s2"), (c.Identidade, c.Nome, c.IdentidadeEmpresa, c.IdentidadeCargo, c.NivelAcesso, c.Login, c.Senha));
                // The phone number comes back without spaces or dashes: "+55 19 99999-0000"
                // becomes "+5519999990000".
                Assert.Equal("+5519999990000", Assert.IsType<ContatoPessoaAlterado>(ev[1]).TelefonePrincipal);
                // The culture name "pt-br" is reported in its standard casing, "pt-BR".
                Assert.Equal("pt-BR", Assert.IsType<IdiomaPessoaAlterado>(ev[2]).Idioma);
                // The contact and language events appear, but nothing else is reported for the
                // remaining optional field, which is null.
                Assert.Equal(3, ev.Count);
                // With every optional field null, only PessoaCadastrada is returned; Caio takes
                // identity 3.
                Assert.Single(s.Enviar(new CadastrarPessoaCompleta("Caio", 1, 1, NivelAcesso.Operador, "caio", "s", null, null, null, null, null, null, null)));
                // Davi is created with the explicit identity 5, skipping 4.
                Assert.Equal(5, s.Evento<PessoaCadastrada>(new CadastrarPessoaComIdentidade(5, "Davi", 2, 2, NivelAcesso.Gestor, "davi", "s")).Identidade);
                Assert.Equal("Ana Lima", s.Evento<NomePessoaAlterado>(new AlterarNomePessoa(1, "Ana Lima")).Nome);
                Assert.Equal("ana@x.com", s.Evento<ContatoPessoaAlterado>(new AlterarContatoPessoa(1, "Brasil", "MG", "Uberaba", "ana@x.com", null, "+55 34 3333-4444")).Email);
                Assert.Equal("es-ES", s.Evento<IdiomaPessoaAlterado>(new AlterarIdiomaPessoa(1, "es-ES")).Idioma);
                // Raising an existing person to Administrador is accepted, although registering a
                // new Administrador is refused in the next test.
                s.Evento<NivelAcessoPessoaAlterado>(new AlterarNivelAcessoPessoa(1, NivelAcesso.Administrador));
                s.Evento<EmpresaPessoaReassociada>(new ReassociarEmpresaPessoa(1, 2));
                s.Evento<CargoPessoaReassociado>(new ReassociarCargoPessoa(1, 2));
                Assert.Equal((1, "analima"), s.Evento<LoginPessoaRedefinido>(new RedefinirLoginPessoa(1, "analima")) is var l ? (l.Identidade, l.Login) : default);
                Assert.Equal(1, s.Evento<SenhaPessoaRedefinida>(new RedefinirSenhaPessoa(1, "s9")).Identidade);
                var p = Pe(s, 1);
                Assert.Equal(("Ana Lima", "Uberaba", "ana@x.com", "es-ES", "Administrador", 2, 2, "analima", "s9"),
                    (p.Nome.Valor, p.Endereco.Cidade, p.Email.Address, p.Idioma.Nome, p.NivelAcesso.ToString(), p.Empresa.Valor, p.Cargo.Valor, p.Credencial.Login.Valor, p.Credencial.Senha.Valor));
                // Setting the language to null clears it, and the stored person then has no
                // language.
                Assert.Null(s.Evento<IdiomaPessoaAlterado>(new AlterarIdiomaPessoa(1, null)).Idioma);
                Assert.Null(Pe(s, 1).Idioma);
                ev = s.Enviar(new AlterarPessoa(5, "Davi S", "Brasil", "GO", "Goiania", null, null, null, "en-US", NivelAcesso.Operador, 1, 1));
                // AlterarPessoa on Davi changes all six parts, and one event for each part comes
                // back in this fixed order.
                Assert.Equal(new[] { typeof(NomePessoaAlterado), typeof(ContatoPessoaAlterado), typeof(IdiomaPessoaAlterado), typeof(NivelAcessoPessoaAlterado), typeof(EmpresaPessoaReassociada), typeof(CargoPessoaReassociado) }, ev.Select(x => x.GetType()));
                Assert.Equal(("Davi S", "GO", 1, 1), (Pe(s, 5).Nome.Valor, Pe(s, 5).Endereco.Estado, Pe(s, 5).Empresa.Valor, Pe(s, 5).Cargo.Valor));
                s.Evento<PessoaDescadastrada>(new DescadastrarPessoa(5));
                Assert.Null(Pe(s, 5));
                Assert.Equal(5, s.Evento<PessoaNaoEncontrada>(new AlterarNomePessoa(5, "X")).Identidade);
            }
        }

        [Fact]
        public void Pessoa_recusa_cadastro_invalido_desconhecidos_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // Each invalid registration is refused with its own event: repeated name, unknown
                // company 9, unknown role 9, Administrador level, or a login already in use.
                Assert.Equal("Ana", s.Evento<NomePessoaJaExiste>(new CadastrarPessoa("Ana", 1, 1, NivelAcesso.Gestor, "x", "s")).Nome);
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new CadastrarPessoa("Bia", 9, 1, NivelAcesso.Gestor, "x", "s")).Identidade);
                Assert.Equal(9, s.Evento<CargoNaoEncontrado>(new CadastrarPessoa("Bia", 1, 9, NivelAcesso.Gestor, "x", "s")).Identidade);
                s.Evento<NaoPermitidoCadastrarAdministrador>(new CadastrarPessoa("Bia", 1, 1, NivelAcesso.Administrador, "x", "s"));
                Assert.Equal("ana", s.Evento<LoginUsuarioJaExiste>(new CadastrarPessoa("Bia", 1, 1, NivelAcesso.Gestor, "ana", "s")).Login);
                // An explicit identity already taken by Ana is refused with PessoaJaExiste.
                s.Evento<PessoaJaExiste>(new CadastrarPessoaComIdentidade(1, "Bia", 1, 1, NivelAcesso.Gestor, "x", "s"));
                s.Evento<NomePessoaJaExiste>(new CadastrarPessoaCompleta("Ana", 1, 1, NivelAcesso.Gestor, "x", "s", "Brasil", null, null, null, null, null, "en"));
                // After the seven refusals above, Ana is still the only stored person.
                Assert.Single(s.Armazem.Todos(typeof(Pessoa)));
                s.Evento<PessoaCadastrada>(new CadastrarPessoa("Bia", 1, 1, NivelAcesso.Gestor, "bia", "s"));
                s.Evento<NomePessoaJaExiste>(new AlterarNomePessoa(2, "Ana"));
                // The text "abc" cannot be read as a phone number, and the event carries it back
                // unchanged.
                Assert.Equal("abc", s.Evento<NumeroDeTelefoneInvalido>(new AlterarContatoPessoa(2, null, null, null, null, "abc", null)).Telefone);
                s.Evento<EmpresaNaoEncontrada>(new ReassociarEmpresaPessoa(2, 9));
                s.Evento<CargoNaoEncontrado>(new ReassociarCargoPessoa(2, 9));
                s.Enviar(new AlterarContatoPessoa(2, "Brasil", null, null, "b@x.com", null, null));
                s.Enviar(new AlterarIdiomaPessoa(2, "en-US"));
                // Bia now has known contact and language values, so each command below repeats the
                // current state.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Empty(s.Enviar(new AlterarNomePessoa(2, "Bia")));
                Assert.Empty(s.Enviar(new AlterarContatoPessoa(2, "Brasil", null, null, "b@x.com", null, null)));
                // "en-us" matches the stored "en-US", so language names are compared without
                // regard to case.
                Assert.Empty(s.Enviar(new AlterarIdiomaPessoa(2, "en-us")));
                Assert.Empty(s.Enviar(new AlterarNivelAcessoPessoa(2, NivelAcesso.Gestor)));
                Assert.Empty(s.Enviar(new ReassociarEmpresaPessoa(2, 1)));
                Assert.Empty(s.Enviar(new ReassociarCargoPessoa(2, 1)));
                Assert.Empty(s.Enviar(new RedefinirLoginPessoa(2, "bia")));
                Assert.Empty(s.Enviar(new RedefinirSenhaPessoa(2, "s")));
                Assert.Empty(s.Enviar(new AlterarPessoa(2, "Bia", "Brasil", null, null, "b@x.com", null, null, "en-US", NivelAcesso.Gestor, 1, 1)));
                // None of the repeated values caused a save, so the queue length is unchanged.
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // An unknown culture name is refused before anything is saved.
                Assert.ThrowsAny<ArgumentException>(() => s.Enviar(new AlterarIdiomaPessoa(2, "zz-naoexiste!")));
                // The thrown exception left the stored language as it was.
                Assert.Equal("en-US", Pe(s, 2).Idioma.Nome);
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // Each part of AlterarPessoa answers on its own.
                var ev = s.Enviar(new AlterarPessoa(2, "Ana", "Chile", null, null, null, null, null, "en-US", NivelAcesso.Operador, 9, 2));
                // Expected events: "Ana" is already taken (NomePessoaJaExiste), the contact
                // changes to Chile, the language is already en-US (no event), Gestor becomes
                // Operador, company 9 is unknown, and role 1 becomes 2.
                Assert.Equal(new[] { typeof(NomePessoaJaExiste), typeof(ContatoPessoaAlterado), typeof(NivelAcessoPessoaAlterado), typeof(EmpresaNaoEncontrada), typeof(CargoPessoaReassociado) }, ev.Select(x => x.GetType()));
                // For an unknown person, each of the six parts of AlterarPessoa reports
                // PessoaNaoEncontrada on its own, which gives six events.
                Assert.Equal(6, s.Enviar(new AlterarPessoa(9, "X", null, null, null, null, null, null, null, NivelAcesso.Gestor, 1, 1)).OfType<PessoaNaoEncontrada>().Count());
                s.Evento<PessoaNaoEncontrada>(new RedefinirLoginPessoa(9, "x"));
                s.Evento<PessoaNaoEncontrada>(new RedefinirSenhaPessoa(9, "x"));
                s.Evento<PessoaNaoEncontrada>(new DescadastrarPessoa(9));
                // Person 2 is made a responsible of company 1, so the deregistration below is
                // refused and Bia stays stored.
                s.Enviar(new AdicionarResponsavelEmpresa(1, 2));
                s.Evento<NaoPermitidoDescadastrarPessoaComSubordinados>(new DescadastrarPessoa(2));
                Assert.NotNull(Pe(s, 2));
            }
        }
    }
}
