/*
 * Exercises the checklist module end to end, with a fresh Sistema built inside each test. Commands
 * go in through Enviar or Evento, the tests check the responses they produce, and they read the
 * stored records back through Armazem, comparing them as sorted text. There are four record kinds:
 * implement checklists, vehicle checklists, and the items under each. Item tests first register
 * their parent checklist, because items name it by identity. Each kind gets one happy-path test
 * for register, rename and unregister. It also gets one test for refusals: duplicate names, taken
 * identities, unknown identities and, for checklists, removal while another record still refers to
 * them.
 */
using System;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Every test builds its own Sistema in a using block, so identities start over and no stored
    /// record carries from one test to the next. The assertions that the first plain registration
    /// gets identity 1 depend on that.
    /// </summary>
    public class ModuloChecklistTestes
    {
        // What is stored of type T, one "id name" per record, ordered.
        private static string Ler<T>(Sistema s, Func<T, string> f) =>
            string.Join(",", s.Armazem.Todos(typeof(T)).Cast<T>().Select(f).OrderBy(x => x, StringComparer.Ordinal));

        /// <summary>
        /// CI, CV, II and IV are the Ler projections for the four record kinds. The item
        /// projections put the parent checklist identity between the item identity and the name, so
        /// "4 1 Bicos" reads as item 4 of checklist 1. Ler sorts the whole string ordinally, so "10
        /// X" would come before "2 Y"; the tests here only use single-digit identities.
        /// </summary>
        private static string CI(Sistema s) => Ler<ChecklistImplemento>(s, c => c.Identidade.Valor + " " + c.Nome.Valor);
        private static string CV(Sistema s) => Ler<ChecklistVeiculo>(s, c => c.Identidade.Valor + " " + c.Nome.Valor);
        private static string II(Sistema s) => Ler<ItemChecklistImplemento>(s, i => i.Identidade.Valor + " " + i.IdentidadeChecklistImplemento.Valor + " " + i.Nome.Valor);
        private static string IV(Sistema s) => Ler<ItemChecklistVeiculo>(s, i => i.Identidade.Valor + " " + i.IdentidadeChecklistVeiculo.Valor + " " + i.Nome.Valor);

        /// <summary>
        /// Covers the accepted path for implement checklists, including an explicit identity and a
        /// repeated removal.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_checklist_implemento()
        {
            using (var s = new Sistema())
            {
                // The first plain registration is expected to get identity 1 and to echo the name
                // in its event.
                var c = s.Evento<ChecklistImplementoCadastrado>(new CadastrarChecklistImplemento("Plantadeira"));
                Assert.Equal((1, "Plantadeira"), (c.Identidade, c.Nome));
                // The explicit-identity form keeps 7 as given and leaves a gap after 1. The stored
                // text later shows that gap as "1 Semeadora,7 Grade".
                Assert.Equal(7, s.Evento<ChecklistImplementoCadastrado>(new CadastrarChecklistImplementoComIdentidade(7, "Grade")).Identidade);
                // The rename event carries the identity and the new name, and the store reflects
                // the new name afterwards.
                var a = s.Evento<NomeChecklistImplementoAlterado>(new AlterarNomeChecklistImplemento(1, "Semeadora"));
                Assert.Equal((1, "Semeadora"), (a.Identidade, a.NovoNome));
                Assert.Equal("1 Semeadora,7 Grade", CI(s));
                // Unregistering 7 answers with ChecklistImplementoDescadastrado carrying 7.
                Assert.Equal(7, s.Evento<ChecklistImplementoDescadastrado>(new DescadastrarChecklistImplemento(7)).Identidade);
                // A second removal of 7 is answered with ChecklistImplementoNaoEncontrado carrying
                // 7 rather than with nothing.
                Assert.Equal(7, s.Evento<ChecklistImplementoNaoEncontrado>(new DescadastrarChecklistImplemento(7)).Identidade);
                Assert.Equal("1 Semeadora", CI(s));
            }
        }

        /// <summary>
        /// Covers every refusal for implement checklists, then shows which steps free a referenced
        /// checklist so it can be removed.
        /// </summary>
        [Fact]
        public void Checklist_implemento_recusa_repetidos_desconhecidos_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarChecklistImplemento("A"));
                s.Enviar(new CadastrarChecklistImplemento("B"));
                // Names are checked on both registration forms. The explicit form with identity 3
                // and name B is refused because of the name, not the identity.
                Assert.Equal("A", s.Evento<NomeChecklistImplementoJaExiste>(new CadastrarChecklistImplemento("A")).Nome);
                Assert.Equal("B", s.Evento<NomeChecklistImplementoJaExiste>(new CadastrarChecklistImplementoComIdentidade(3, "B")).Nome);
                // Identity 2 with the fresh name C is refused for the identity, and the reply
                // echoes 2.
                Assert.Equal(2, s.Evento<IdentidadeChecklistImplementoJaExiste>(new CadastrarChecklistImplementoComIdentidade(2, "C")).Identidade);
                // Renaming checklist 1 to its current name A produces no response at all.
                Assert.Empty(s.Enviar(new AlterarNomeChecklistImplemento(1, "A")));
                // Renaming checklist 1 to B, which checklist 2 holds, is refused with the clashing
                // name.
                Assert.Equal("B", s.Evento<NomeChecklistImplementoJaExiste>(new AlterarNomeChecklistImplemento(1, "B")).Nome);
                // An unknown identity on rename is echoed back as 9.
                Assert.Equal(9, s.Evento<ChecklistImplementoNaoEncontrado>(new AlterarNomeChecklistImplemento(9, "X")).Identidade);
                Assert.Equal("1 A,2 B", CI(s));

                // An item refers to 1, an implement type to 2: neither may go until freed.
                s.Evento<ItemChecklistImplementoCadastrado>(new CadastrarItemChecklistImplemento(1, "Discos"));
                // The implement type is registered pointing at checklist 2, so checklist 2 is now
                // referenced.
                s.Enviar(new CadastrarTipoImplemento("Plantadeira", 2));
                // Checklist 1 is refused while its item exists, and the next assertion confirms
                // that neither refusal removed anything.
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarChecklistImplementoComSubordinados>(new DescadastrarChecklistImplemento(1)).Identidade);
                Assert.Equal(2, s.Evento<NaoPermitidoDescadastrarChecklistImplementoComSubordinados>(new DescadastrarChecklistImplemento(2)).Identidade);
                Assert.Equal("1 A,2 B", CI(s));
                // The order matters here. The item is removed and the reassociation with null is
                // sent before either checklist can be unregistered.
                s.Evento<ItemChecklistImplementoDescadastrado>(new DescadastrarItemChecklistImplemento(1));
                s.Enviar(new ReassociarChecklistImplemento(1, null));
                s.Evento<ChecklistImplementoDescadastrado>(new DescadastrarChecklistImplemento(1));
                s.Evento<ChecklistImplementoDescadastrado>(new DescadastrarChecklistImplemento(2));
                // With nothing stored, string.Join over an empty sequence yields the empty string.
                Assert.Equal("", CI(s));
            }
        }

        /// <summary>
        /// Same accepted path as for implement checklists, applied to vehicle checklists.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_checklist_veiculo()
        {
            using (var s = new Sistema())
            {
                var c = s.Evento<ChecklistVeiculoCadastrado>(new CadastrarChecklistVeiculo("Trator"));
                Assert.Equal((1, "Trator"), (c.Identidade, c.Nome));
                // The explicit identity 5 is kept as given, next to the 1 from the plain form.
                Assert.Equal(5, s.Evento<ChecklistVeiculoCadastrado>(new CadastrarChecklistVeiculoComIdentidade(5, "Caminhao")).Identidade);
                var a = s.Evento<NomeChecklistVeiculoAlterado>(new AlterarNomeChecklistVeiculo(5, "Carreta"));
                Assert.Equal((5, "Carreta"), (a.Identidade, a.NovoNome));
                Assert.Equal("1 Trator,5 Carreta", CV(s));
                // After checklist 1 is removed, renaming it answers ChecklistVeiculoNaoEncontrado
                // with identity 1.
                Assert.Equal(1, s.Evento<ChecklistVeiculoDescadastrado>(new DescadastrarChecklistVeiculo(1)).Identidade);
                Assert.Equal(1, s.Evento<ChecklistVeiculoNaoEncontrado>(new AlterarNomeChecklistVeiculo(1, "X")).Identidade);
                Assert.Equal("5 Carreta", CV(s));
            }
        }

        /// <summary>
        /// Refusals for vehicle checklists, and removal blocked by an item and by a fleet.
        /// </summary>
        [Fact]
        public void Checklist_veiculo_recusa_repetidos_desconhecidos_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarChecklistVeiculo("A"));
                s.Enviar(new CadastrarChecklistVeiculo("B"));
                Assert.Equal("A", s.Evento<NomeChecklistVeiculoJaExiste>(new CadastrarChecklistVeiculo("A")).Nome);
                // Identity 1 and name A are both taken here. The test expects the name response,
                // so the name clash is reported ahead of the identity clash.
                Assert.Equal("A", s.Evento<NomeChecklistVeiculoJaExiste>(new CadastrarChecklistVeiculoComIdentidade(1, "A")).Nome);
                // With a fresh name C, the same taken identity 1 is refused for the identity.
                Assert.Equal(1, s.Evento<IdentidadeChecklistVeiculoJaExiste>(new CadastrarChecklistVeiculoComIdentidade(1, "C")).Identidade);
                // Renaming checklist 2 to its own name B is a no-op with no response.
                Assert.Empty(s.Enviar(new AlterarNomeChecklistVeiculo(2, "B")));
                // Renaming checklist 2 to A clashes with checklist 1.
                Assert.Equal("A", s.Evento<NomeChecklistVeiculoJaExiste>(new AlterarNomeChecklistVeiculo(2, "A")).Nome);
                // Removing an unknown checklist echoes its identity 8.
                Assert.Equal(8, s.Evento<ChecklistVeiculoNaoEncontrado>(new DescadastrarChecklistVeiculo(8)).Identidade);
                Assert.Equal("1 A,2 B", CV(s));

                // An item refers to 1, a fleet to 2.
                s.Evento<ItemChecklistVeiculoCadastrado>(new CadastrarItemChecklistVeiculo(1, "Oleo"));
                // The fleet is registered pointing at checklist 2, so checklist 2 is now
                // referenced.
                s.Enviar(new CadastrarFrota("Tratores", 2));
                // Both removals are refused while their references exist, and the stored text
                // stays "1 A,2 B".
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarChecklistVeiculoComSubordinados>(new DescadastrarChecklistVeiculo(1)).Identidade);
                Assert.Equal(2, s.Evento<NaoPermitidoDescadastrarChecklistVeiculoComSubordinados>(new DescadastrarChecklistVeiculo(2)).Identidade);
                Assert.Equal("1 A,2 B", CV(s));
                // Freeing happens in this order: drop the item, send the reassociation with null,
                // and only then unregister the checklists.
                s.Evento<ItemChecklistVeiculoDescadastrado>(new DescadastrarItemChecklistVeiculo(1));
                s.Enviar(new ReassociarChecklistVeiculo(1, null));
                s.Evento<ChecklistVeiculoDescadastrado>(new DescadastrarChecklistVeiculo(1));
                s.Evento<ChecklistVeiculoDescadastrado>(new DescadastrarChecklistVeiculo(2));
                Assert.Equal("", CV(s));
            }
        }

        /// <summary>
        /// Accepted path for implement checklist items, all under checklist 1.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_item_checklist_implemento()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarChecklistImplemento("Plantadeira"));
                // The event reports the parent checklist in ChecklistImplemento, which is 1 here.
                var c = s.Evento<ItemChecklistImplementoCadastrado>(new CadastrarItemChecklistImplemento(1, "Discos"));
                Assert.Equal((1, 1, "Discos"), (c.Identidade, c.ChecklistImplemento, c.Nome));
                // The explicit form takes the item identity first and the checklist identity
                // second, so (4, 1, "Bicos") becomes item 4 under checklist 1.
                Assert.Equal(4, s.Evento<ItemChecklistImplementoCadastrado>(new CadastrarItemChecklistImplementoComIdentidade(4, 1, "Bicos")).Identidade);
                var a = s.Evento<NomeItemChecklistImplementoAlterado>(new AlterarNomeItemChecklistImplemento(1, "Discos de corte"));
                Assert.Equal((1, "Discos de corte"), (a.Identidade, a.NovoNome));
                Assert.Equal("1 1 Discos de corte,4 1 Bicos", II(s));
                Assert.Equal(4, s.Evento<ItemChecklistImplementoDescadastrado>(new DescadastrarItemChecklistImplemento(4)).Identidade);
                // Renaming the removed item 4 is answered with
                // ItemChecklistImplementoNaoEncontrado carrying 4.
                Assert.Equal(4, s.Evento<ItemChecklistImplementoNaoEncontrado>(new AlterarNomeItemChecklistImplemento(4, "X")).Identidade);
                Assert.Equal("1 1 Discos de corte", II(s));
            }
        }

        /// <summary>
        /// Refusals for implement checklist items: duplicate names, unknown parents, a taken
        /// identity and an unknown item.
        /// </summary>
        [Fact]
        public void Item_checklist_implemento_recusa_repetidos_e_desconhecidos()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarChecklistImplemento("Plantadeira"));
                s.Enviar(new CadastrarItemChecklistImplemento(1, "A"));
                s.Enviar(new CadastrarItemChecklistImplemento(1, "B"));
                // A repeated name under the same checklist is refused with that name.
                Assert.Equal("A", s.Evento<NomeItemChecklistImplementoJaExiste>(new CadastrarItemChecklistImplemento(1, "A")).Nome);
                // An unknown parent is answered with the checklist identity 9, not with anything
                // about the item.
                Assert.Equal(9, s.Evento<ChecklistImplementoNaoEncontrado>(new CadastrarItemChecklistImplemento(9, "C")).Identidade);
                // With the explicit form, the reply is still the checklist identity 9, not the
                // requested item identity 5.
                Assert.Equal(9, s.Evento<ChecklistImplementoNaoEncontrado>(new CadastrarItemChecklistImplementoComIdentidade(5, 9, "C")).Identidade);
                // Identity 2 is already held by item B under checklist 1.
                Assert.Equal(2, s.Evento<IdentidadeItemChecklistImplementoJaExiste>(new CadastrarItemChecklistImplementoComIdentidade(2, 1, "C")).Identidade);
                // Renaming item 2 to its current name gives no response, while renaming it to A is
                // refused.
                Assert.Empty(s.Enviar(new AlterarNomeItemChecklistImplemento(2, "B")));
                Assert.Equal("A", s.Evento<NomeItemChecklistImplementoJaExiste>(new AlterarNomeItemChecklistImplemento(2, "A")).Nome);
                Assert.Equal(6, s.Evento<ItemChecklistImplementoNaoEncontrado>(new DescadastrarItemChecklistImplemento(6)).Identidade);
                Assert.Equal("1 1 A,2 1 B", II(s));
            }
        }

        /// <summary>
        /// Accepted path for vehicle checklist items spread over two checklists.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_item_checklist_veiculo()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarChecklistVeiculo("Trator"));
                s.Enviar(new CadastrarChecklistVeiculo("Colhedora"));
                // Items are numbered on their own. The first item gets identity 1 even though it
                // belongs to checklist 2.
                var c = s.Evento<ItemChecklistVeiculoCadastrado>(new CadastrarItemChecklistVeiculo(2, "Oleo"));
                Assert.Equal((1, 2, "Oleo"), (c.Identidade, c.ChecklistVeiculo, c.Nome));
                // Item 3 is placed under checklist 1, so the stored text lists "1 2 Oleo" and "3 1
                // Pneus dianteiros".
                Assert.Equal(3, s.Evento<ItemChecklistVeiculoCadastrado>(new CadastrarItemChecklistVeiculoComIdentidade(3, 1, "Pneus")).Identidade);
                var a = s.Evento<NomeItemChecklistVeiculoAlterado>(new AlterarNomeItemChecklistVeiculo(3, "Pneus dianteiros"));
                Assert.Equal((3, "Pneus dianteiros"), (a.Identidade, a.NovoNome));
                Assert.Equal("1 2 Oleo,3 1 Pneus dianteiros", IV(s));
                Assert.Equal(1, s.Evento<ItemChecklistVeiculoDescadastrado>(new DescadastrarItemChecklistVeiculo(1)).Identidade);
                // A second removal of item 1 answers ItemChecklistVeiculoNaoEncontrado with 1.
                Assert.Equal(1, s.Evento<ItemChecklistVeiculoNaoEncontrado>(new DescadastrarItemChecklistVeiculo(1)).Identidade);
                Assert.Equal("3 1 Pneus dianteiros", IV(s));
            }
        }

        /// <summary>
        /// Refusals for vehicle checklist items.
        /// </summary>
        [Fact]
        public void Item_checklist_veiculo_recusa_repetidos_e_desconhecidos()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarChecklistVeiculo("Trator"));
                s.Enviar(new CadastrarItemChecklistVeiculo(1, "A"));
                s.Enviar(new CadastrarItemChecklistVeiculo(1, "B"));
                // Identity 1 is taken and checklist 7 does not exist, yet the test expects the
                // name response for B. So for this form a name clash is reported ahead of both.
                Assert.Equal("B", s.Evento<NomeItemChecklistVeiculoJaExiste>(new CadastrarItemChecklistVeiculoComIdentidade(1, 7, "B")).Nome);
                // With the plain form and an unknown checklist 7, the reply carries the checklist
                // identity.
                Assert.Equal(7, s.Evento<ChecklistVeiculoNaoEncontrado>(new CadastrarItemChecklistVeiculo(7, "C")).Identidade);
                // Identity 1 under the existing checklist 1 with the fresh name C is refused for
                // the identity.
                Assert.Equal(1, s.Evento<IdentidadeItemChecklistVeiculoJaExiste>(new CadastrarItemChecklistVeiculoComIdentidade(1, 1, "C")).Identidade);
                // Renaming item 1 to its current name A is silent, and renaming it to B clashes
                // with item 2.
                Assert.Empty(s.Enviar(new AlterarNomeItemChecklistVeiculo(1, "A")));
                Assert.Equal("B", s.Evento<NomeItemChecklistVeiculoJaExiste>(new AlterarNomeItemChecklistVeiculo(1, "B")).Nome);
                Assert.Equal(6, s.Evento<ItemChecklistVeiculoNaoEncontrado>(new AlterarNomeItemChecklistVeiculo(6, "X")).Identidade);
                // None of the refused commands changed the two stored items.
                Assert.Equal("1 1 A,2 1 B", IV(s));
            }
        }
    }
}
