/*
 * Runs the planning module through commands sent to a new Sistema in each test. The records
 * covered are plannings, micro plannings under a planning, service orders under a micro planning,
 * their links to a work front, responsible people, and drivers that pair a person with a vehicle.
 * Every test starts from Novo, so people 1 and 2 and front 1 already exist, and the literal
 * identities below depend on that. Enviar returns the list of answering events, which is checked
 * for emptiness or order. Evento's type argument names the event a command is expected to answer
 * with. Each chain is built top down and taken apart bottom up, because a parent with children or
 * links cannot be deleted.
 */
using System;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMotorista;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Each Fact disposes its Sistema through using, so no record carries over between tests.
    /// Identities restart at 1 in every test, which is why the numbers passed to commands follow
    /// the order of registration.
    /// </summary>
    public class ModuloPlanejamentoTestes
    {
        // Seed (company -1, fleets 1-3), cargo 1, people 1 and 2, work front 1.
        private static Sistema Novo()
        {
            var s = new Sistema(false);
            s.Enviar(new InicializarDados(true));
            s.Enviar(new CadastrarCargo("Agronomo"));
            // Loop order sets the identities: Ana becomes person 1 and Bia person 2. The tests
            // then use 1 and 2 as valid people and 9 or 5 as unknown ones.
            foreach (var n in new[] { "Ana", "Bia" })
                s.Evento<PessoaCadastrada>(new CadastrarPessoa(n, -1, 1, NivelAcesso.Operador, n, "Senha123!"));
            // This front gets identity 1, the front linked by the Cadastrar…FrenteTrabalho… tests
            // below.
            s.Evento<FrenteTrabalhoCadastrada>(new CadastrarFrenteTrabalho("Frente", PermissaoPlanejamento.Permitida, PermissaoVisualizacaoPlanejamento.Permitida));
            return s;
        }

        /// <summary>
        /// Assert.Single fails unless exactly one record of T is stored, and IsType then casts that
        /// record. The tests call this after a deletion to show which record survived.
        /// </summary>
        private static T Um<T>(Sistema s) => Assert.IsType<T>(Assert.Single(s.Armazem.Todos(typeof(T))));

        /// <summary>
        /// Reads Total from ObterSomaReferenciasPessoa. In the tests it goes from 1 to 0 as a
        /// person is added as a responsible and then removed.
        /// </summary>
        private static long Refs(Sistema s, int pessoa) => s.Consultar(new ObterSomaReferenciasPessoa(pessoa)).Total;

        [Fact]
        public void Cadastrar_alterar_responsaveis_e_descadastrar_planejamento()
        {
            using (var s = Novo())
            {
                // The first planning gets identity 1. A repeat of its name is refused with the
                // name echoed and nothing is stored, so "Outra" below becomes planning 2.
                Assert.Equal(1, s.Evento<PlanejamentoCadastrado>(new CadastrarPlanejamento("Safra")).Identidade);
                Assert.Equal("Safra", s.Evento<NomePlanejamentoJaExiste>(new CadastrarPlanejamento("Safra")).Nome);
                s.Evento<PlanejamentoCadastrado>(new CadastrarPlanejamento("Outra"));
                Assert.Equal("Nova", s.Evento<NomePlanejamentoAlterado>(new AlterarNomePlanejamento(1, "Nova")).NovoNome);
                // Renaming to the current name answers with an empty list: no change, no event.
                Assert.Empty(s.Enviar(new AlterarNomePlanejamento(1, "Nova")));
                // "Outra" belongs to planning 2, so the rename of planning 1 clashes.
                s.Evento<NomePlanejamentoJaExiste>(new AlterarNomePlanejamento(1, "Outra"));
                // The unknown identity comes back in the not-found event.
                Assert.Equal(9, s.Evento<PlanejamentoNaoEncontrado>(new AlterarNomePlanejamento(9, "X")).Identidade);

                s.Evento<ResponsavelPlanejamentoAdicionado>(new AdicionarResponsavelPlanejamento(1, 2));
                // Adding the same responsible twice is a no-op, not an error.
                Assert.Empty(s.Enviar(new AdicionarResponsavelPlanejamento(1, 2)));
                // The person must exist before being added as a responsible.
                s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelPlanejamento(1, 9));
                // Person 2's single responsible entry counts as 1.
                Assert.Equal(1, Refs(s, 2));
                // Person 1 exists but was never a responsible here, so removing them answers with
                // nothing.
                Assert.Empty(s.Enviar(new RemoverResponsavelPlanejamento(1, 1)));
                s.Evento<ResponsavelPlanejamentoRemovido>(new RemoverResponsavelPlanejamento(1, 2));
                // Removing the responsible brings person 2's count back to 0.
                Assert.Equal(0, Refs(s, 2));

                // Planning 2 has no children, so it can be deleted. Um then shows planning 1 is
                // the only one left and keeps its new name.
                s.Evento<PlanejamentoDescadastrado>(new DescadastrarPlanejamento(2));
                Assert.Equal("Nova", Um<Planejamento>(s).Nome.Valor);
                // A second deletion of the same identity finds nothing.
                s.Evento<PlanejamentoNaoEncontrado>(new DescadastrarPlanejamento(2));
            }
        }

        [Fact]
        public void Cadastrar_e_descadastrar_frente_trabalho_planejamento()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarPlanejamento("Safra"));
                // The arguments are (front, planning), as the event fields show.
                var e = s.Evento<FrenteTrabalhoPlanejamentoCadastrado>(new CadastrarFrenteTrabalhoPlanejamento(1, 1));
                Assert.Equal((1, 1), (e.IdentidadeFrenteTrabalho, e.IdentidadePlanejamento));
                // Each side of the link is checked for existence on its own.
                s.Evento<FrenteTrabalhoNaoEncontrada>(new CadastrarFrenteTrabalhoPlanejamento(5, 1));
                s.Evento<PlanejamentoNaoEncontrado>(new CadastrarFrenteTrabalhoPlanejamento(1, 5));
                // While the link exists, neither the planning nor the front can be deleted.
                s.Evento<NaoPermitidoDescadastrarPlanejamentoComSubordinados>(new DescadastrarPlanejamento(1));
                s.Evento<NaoPermitidoDescadastrarFrenteTrabalhoComSubordinados>(new DescadastrarFrenteTrabalho(1));

                // The link must go first. After that, removing it again finds nothing and the
                // planning deletes.
                s.Evento<FrenteTrabalhoPlanejamentoDescadastrado>(new DescadastrarFrenteTrabalhoPlanejamento(1, 1));
                s.Evento<FrenteTrabalhoPlanejamentoNaoEncontrado>(new DescadastrarFrenteTrabalhoPlanejamento(1, 1));
                s.Evento<PlanejamentoDescadastrado>(new DescadastrarPlanejamento(1));
            }
        }

        [Fact]
        public void Cadastrar_alterar_responsaveis_e_descadastrar_micro_planejamento()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarPlanejamento("Safra"));
                // The arguments are (planning, name, short name). The first micro planning gets
                // identity 1 under planning 1.
                var e = s.Evento<MicroPlanejamentoCadastrado>(new CadastrarMicroPlanejamento(1, "Micro A", "MA"));
                Assert.Equal((1, 1, "MA"), (e.Identidade, e.IdentidadePlanejamento, e.NomeCurto));
                // The short name is optional: null is accepted and comes back null in the event.
                Assert.Null(s.Evento<MicroPlanejamentoCadastrado>(new CadastrarMicroPlanejamento(1, "Micro B", null)).NomeCurto);
                // The name is checked even when the short name is new.
                s.Evento<NomeMicroPlanejamentoJaExiste>(new CadastrarMicroPlanejamento(1, "Micro A", "MZ"));
                // The short name is checked on its own against "MA" of micro 1.
                s.Evento<NomeCurtoMicroPlanejamentoJaExiste>(new CadastrarMicroPlanejamento(1, "Micro C", "MA"));
                s.Evento<PlanejamentoNaoEncontrado>(new CadastrarMicroPlanejamento(7, "Micro C", "MC"));
                // Planning 1 now has micro children, so its deletion is refused.
                s.Evento<NaoPermitidoDescadastrarPlanejamentoComSubordinados>(new DescadastrarPlanejamento(1));

                // Micro 2 ("Micro B") is renamed, then gets its first short name.
                s.Evento<NomeMicroPlanejamentoAlterado>(new AlterarNomeMicroPlanejamento(2, "Micro B2"));
                s.Evento<NomeCurtoMicroPlanejamentoAlterado>(new AlterarNomeCurtoMicroPlanejamento(2, "MB"));
                Assert.Empty(s.Enviar(new AlterarNomeCurtoMicroPlanejamento(2, "MB")));
                // "MA" belongs to micro 1, so micro 2 cannot take it.
                s.Evento<NomeCurtoMicroPlanejamentoJaExiste>(new AlterarNomeCurtoMicroPlanejamento(2, "MA"));
                s.Evento<MicroPlanejamentoNaoEncontrado>(new AlterarNomeMicroPlanejamento(9, "X"));

                s.Evento<ResponsavelMicroPlanejamentoAdicionado>(new AdicionarResponsavelMicroPlanejamento(1, 2));
                Assert.Empty(s.Enviar(new AdicionarResponsavelMicroPlanejamento(1, 2)));
                // Removal checks that the person exists, unlike the earlier removal of an existing
                // non-responsible, which answered with nothing.
                s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelMicroPlanejamento(1, 9));
                s.Evento<ResponsavelMicroPlanejamentoRemovido>(new RemoverResponsavelMicroPlanejamento(1, 2));
                // A second removal of person 2 is a no-op.
                Assert.Empty(s.Enviar(new RemoverResponsavelMicroPlanejamento(1, 2)));

                // After micro 1 is deleted, Um finds micro 2 with the name and short name set
                // above.
                s.Evento<MicroPlanejamentoDescadastrado>(new DescadastrarMicroPlanejamento(1));
                var m = Um<MicroPlanejamento>(s);
                Assert.Equal(("Micro B2", "MB"), (m.Nome.Valor, m.NomeCurto.Valor));
                s.Evento<MicroPlanejamentoNaoEncontrado>(new DescadastrarMicroPlanejamento(1));
            }
        }

        [Fact]
        public void Alterar_micro_planejamento_responde_cada_parte()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarPlanejamento("Safra"));
                s.Enviar(new CadastrarMicroPlanejamento(1, "A", "A"));
                s.Enviar(new CadastrarMicroPlanejamento(1, "B", "B"));
                // AlterarMicroPlanejamento answers part by part in a fixed order, name then short
                // name. Both values are new, so there are two events.
                var e = s.Enviar(new AlterarMicroPlanejamento(2, "C", "C"));
                Assert.Equal(new[] { typeof(NomeMicroPlanejamentoAlterado), typeof(NomeCurtoMicroPlanejamentoAlterado) }, e.Select(x => x.GetType()));
                // Sending the same values again changes nothing and returns no events.
                Assert.Empty(s.Enviar(new AlterarMicroPlanejamento(2, "C", "C")));
                // Name taken, short name new: the short name still changes.
                e = s.Enviar(new AlterarMicroPlanejamento(2, "A", "D"));
                Assert.IsType<NomeMicroPlanejamentoJaExiste>(e[0]);
                Assert.Equal("D", Assert.IsType<NomeCurtoMicroPlanejamentoAlterado>(e[1]).NovoNomeCurto);
                // Two micro plannings exist, so Um cannot be used; the record is picked by
                // identity 2.
                var m = s.Armazem.Todos(typeof(MicroPlanejamento)).Cast<MicroPlanejamento>().Single(x => x.Identidade.Valor == 2);
                Assert.Equal(("C", "D"), (m.Nome.Valor, m.NomeCurto.Valor));
                // An unknown identity gives one not-found event per part, two in all.
                Assert.Equal(2, s.Enviar(new AlterarMicroPlanejamento(9, "X", "X")).OfType<MicroPlanejamentoNaoEncontrado>().Count());
            }
        }

        [Fact]
        public void Cadastrar_e_descadastrar_frente_trabalho_micro_planejamento()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarPlanejamento("Safra"));
                s.Enviar(new CadastrarMicroPlanejamento(1, "Micro", null));
                // The arguments are (front, micro planning).
                s.Evento<FrenteTrabalhoMicroPlanejamentoCadastrado>(new CadastrarFrenteTrabalhoMicroPlanejamento(1, 1));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new CadastrarFrenteTrabalhoMicroPlanejamento(5, 1));
                s.Evento<MicroPlanejamentoNaoEncontrado>(new CadastrarFrenteTrabalhoMicroPlanejamento(1, 5));
                // The link blocks deletion of micro 1 until it is removed below.
                s.Evento<NaoPermitidoDescadastrarMicroPlanejamentoComSubordinados>(new DescadastrarMicroPlanejamento(1));

                // Removing the link twice shows the second attempt finds nothing. The micro
                // planning then deletes.
                s.Evento<FrenteTrabalhoMicroPlanejamentoDescadastrado>(new DescadastrarFrenteTrabalhoMicroPlanejamento(1, 1));
                s.Evento<FrenteTrabalhoMicroPlanejamentoNaoEncontrado>(new DescadastrarFrenteTrabalhoMicroPlanejamento(1, 1));
                s.Evento<MicroPlanejamentoDescadastrado>(new DescadastrarMicroPlanejamento(1));
            }
        }

        [Fact]
        public void Cadastrar_alterar_responsaveis_e_descadastrar_ordem_servico()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarPlanejamento("Safra"));
                s.Enviar(new CadastrarMicroPlanejamento(1, "Micro", null));
                // The system stamps DataCriacao at registration, so it must fall between the UTC
                // instants read before and after the call.
                var antes = DateTime.UtcNow;
                var e = s.Evento<OrdemServicoCadastrada>(new CadastrarOrdemServico(1, "OS 1", "O1"));
                // The order under micro 1 gets identity 1.
                Assert.Equal((1, 1, "OS 1", "O1"), (e.IdentidadeMicroPlanejamento, e.Identidade, e.Nome, e.NomeCurto));
                Assert.InRange(e.DataCriacao, antes, DateTime.UtcNow);
                // The stored creation date matches the one in the event.
                Assert.Equal(e.DataCriacao, Um<OrdemServico>(s).DataCriacao.Valor);
                // Order 2 has no short name. It is renamed and given "O2" further down.
                s.Evento<OrdemServicoCadastrada>(new CadastrarOrdemServico(1, "OS 2", null));
                s.Evento<NomeOrdemServicoJaExiste>(new CadastrarOrdemServico(1, "OS 1", "O9"));
                s.Evento<NomeCurtoOrdemServicoJaExiste>(new CadastrarOrdemServico(1, "OS 3", "O1"));
                // Micro planning 4 was never registered.
                s.Evento<MicroPlanejamentoNaoEncontrado>(new CadastrarOrdemServico(4, "OS 3", "O3"));
                // Micro 1 now has service orders, so its deletion is refused.
                s.Evento<NaoPermitidoDescadastrarMicroPlanejamentoComSubordinados>(new DescadastrarMicroPlanejamento(1));

                // As with micro plannings, the taken name is refused while the new short name "O2"
                // is still applied.
                var a = s.Enviar(new AlterarOrdemServico(2, "OS 1", "O2"));
                Assert.IsType<NomeOrdemServicoJaExiste>(a[0]);
                Assert.Equal("O2", Assert.IsType<NomeCurtoOrdemServicoAlterado>(a[1]).NovoNomeCurto);
                // The short name is already "O2", so only the name changes; the one event expected
                // is the rename.
                Assert.Equal("OS 2b", s.Evento<NomeOrdemServicoAlterado>(new AlterarOrdemServico(2, "OS 2b", "O2")).NovoNome);
                Assert.Empty(s.Enviar(new AlterarNomeOrdemServico(2, "OS 2b")));
                s.Evento<NomeCurtoOrdemServicoJaExiste>(new AlterarNomeCurtoOrdemServico(2, "O1"));
                // Service order 7 was never registered.
                s.Evento<OrdemServicoNaoEncontrada>(new AlterarNomeCurtoOrdemServico(7, "X"));

                s.Evento<ResponsavelOrdemServicoAdicionado>(new AdicionarResponsavelOrdemServico(2, 1));
                Assert.Empty(s.Enviar(new AdicionarResponsavelOrdemServico(2, 1)));
                s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelOrdemServico(2, 5));
                // The responsible entry on order 2 counts as 1 for person 1.
                Assert.Equal(1, Refs(s, 1));
                s.Evento<ResponsavelOrdemServicoRemovido>(new RemoverResponsavelOrdemServico(2, 1));
                Assert.Empty(s.Enviar(new RemoverResponsavelOrdemServico(2, 1)));

                // Order 1 is deleted, and order 2 survives with "OS 2b" and "O2".
                s.Evento<OrdemServicoDescadastrada>(new DescadastrarOrdemServico(1));
                var o = Um<OrdemServico>(s);
                Assert.Equal(("OS 2b", "O2"), (o.Nome.Valor, o.NomeCurto.Valor));
                s.Evento<OrdemServicoNaoEncontrada>(new DescadastrarOrdemServico(1));
            }
        }

        [Fact]
        public void Cadastrar_e_descadastrar_frente_trabalho_ordem_servico()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarPlanejamento("Safra"));
                s.Enviar(new CadastrarMicroPlanejamento(1, "Micro", null));
                s.Enviar(new CadastrarOrdemServico(1, "OS", null));
                // The arguments are (front, service order).
                s.Evento<FrenteTrabalhoOrdemServicoCadastrado>(new CadastrarFrenteTrabalhoOrdemServico(1, 1));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new CadastrarFrenteTrabalhoOrdemServico(8, 1));
                s.Evento<OrdemServicoNaoEncontrada>(new CadastrarFrenteTrabalhoOrdemServico(1, 8));
                // The link blocks deletion of the order until it is removed.
                s.Evento<NaoPermitidoDescadastrarOrdemServicoComSubordinados>(new DescadastrarOrdemServico(1));

                s.Evento<FrenteTrabalhoOrdemServicoDescadastrado>(new DescadastrarFrenteTrabalhoOrdemServico(1, 1));
                s.Evento<FrenteTrabalhoOrdemServicoNaoEncontrado>(new DescadastrarFrenteTrabalhoOrdemServico(1, 1));
                s.Evento<OrdemServicoDescadastrada>(new DescadastrarOrdemServico(1));
            }
        }

        [Fact]
        public void Cadastrar_e_descadastrar_motorista()
        {
            using (var s = Novo())
            {
                // The vehicle gets identity 1, which is paired with person 1 below.
                s.Evento<VeiculoCadastrado>(new CadastrarVeiculo("Trator", -1, 2));
                // Unlike service orders, the caller supplies the driver's creation date, a fixed
                // UTC instant.
                var data = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);
                // The arguments are (person, vehicle, date), and the event returns the supplied
                // date unchanged.
                Assert.Equal(data, s.Evento<MotoristaCadastrado>(new CadastrarMotorista(1, 1, data)).DataCriacao);
                // The pair (person 1, vehicle 1) identifies the driver, so a different date is
                // still a duplicate.
                s.Evento<IdentidadeMotoristaJaExiste>(new CadastrarMotorista(1, 1, data.AddDays(1)));
                s.Evento<PessoaNaoEncontrada>(new CadastrarMotorista(9, 1, data));
                s.Evento<VeiculoNaoEncontrado>(new CadastrarMotorista(1, 9, data));
                // The stored date is the first one; the refused duplicate did not overwrite it.
                Assert.Equal(data, Um<Motorista>(s).DataCriacao);
                // The driver blocks deletion of both its vehicle and its person.
                s.Evento<NaoPermitidoDescadastrarVeiculoComSubordinados>(new DescadastrarVeiculo(1));
                s.Evento<NaoPermitidoDescadastrarPessoaComSubordinados>(new DescadastrarPessoa(1));

                // The deletion event also carries the creation date.
                Assert.Equal(data, s.Evento<MotoristaDescadastrado>(new DescadastrarMotorista(1, 1)).DataCriacao);
                // The store holds no drivers afterwards.
                Assert.Empty(s.Armazem.Todos(typeof(Motorista)));
                s.Evento<MotoristaNaoEncontrado>(new DescadastrarMotorista(1, 1));
            }
        }
    }
}
