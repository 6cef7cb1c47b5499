/*
 * Tests the product module: categories, product types, products, and recipes that list products
 * with concentrations. Each is registered, changed, refused and deleted on a new Sistema. Besides
 * the events, the tests read stored records back as sorted text through Ler and its wrappers. They
 * also read SaidaSincronizacao by entry type name. Accepted changes append there, and plain
 * registrations appear in their ComIdentidade form carrying the assigned identity. Refused and
 * no-change commands append nothing. The last test builds a chain up to an operation recipe and
 * shows deletion refused at each level until the chain is removed from the top.
 */
using System;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoCategoriaProduto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoTipoProduto;
using Xunit;

namespace Tests
{
    /// <summary>
    /// These tests use new Sistema() without seeding, so every record is created here and
    /// identities start at 1.
    /// </summary>
    public class ModuloProdutoTestes
    {
        // What is stored of type T, one line per record, ordered.
        private static string Ler<T>(Sistema s, Func<T, string> f) =>
            string.Join(",", s.Armazem.Todos(typeof(T)).Cast<T>().Select(f).OrderBy(x => x, StringComparer.Ordinal));

        private static string Cat(Sistema s) => Ler<CategoriaProduto>(s, c => c.Identidade.Valor + " " + c.Nome.Valor);
        /// <summary>
        /// Each line is identity, category, name.
        /// </summary>
        private static string Tip(Sistema s) => Ler<TipoProduto>(s, t => t.Identidade.Valor + " " + t.CategoriaProduto.Valor + " " + t.Nome.Valor);
        private static string Pro(Sistema s) => Ler<Produto>(s, p => p.Identidade.Valor + " " + p.TipoProduto.Valor + " " + p.Nome.Valor + " " + p.Unidade.Valor);
        /// <summary>
        /// Items keep their stored order inside the brackets. Invariant formatting prints 2.5 with
        /// a dot in any culture.
        /// </summary>
        private static string Rec(Sistema s) => Ler<Receita>(s, r => r.Identidade.Valor + " " + r.Nome.Valor + " [" + string.Join(" ", r.Items.Select(i => FormattableString.Invariant($"{i.Produto.Valor}:{i.Concentracao.Valor}"))) + "]");
        /// <summary>
        /// Lists entry type names only, in the order they were appended.
        /// </summary>
        private static string Saida(Sistema s) => string.Join(",", s.Armazem.SaidaSincronizacao.Select(c => c.GetType().Name));

        /// <summary>
        /// Each (product, concentration) pair becomes one item. Calling with no pairs gives an
        /// empty array, which is distinct from passing null.
        /// </summary>
        private static ItemReceitaReceita[] Itens(params (int p, double c)[] i) =>
            i.Select(x => new ItemReceitaReceita(new ReferenciaProduto(x.p), x.c)).ToArray();

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_categoria_produto()
        {
            using (var s = new Sistema())
            {
                var c = s.Evento<CategoriaProdutoCadastrada>(new CadastrarCategoriaProduto("Defensivos"));
                Assert.Equal((1, "Defensivos"), (c.Identidade, c.Nome));
                // The caller's identity 4 is used as given, leaving 2 and 3 unused.
                Assert.Equal(4, s.Evento<CategoriaProdutoCadastrada>(new CadastrarCategoriaProdutoComIdentidade(4, "Sementes")).Identidade);
                var a = s.Evento<NomeCategoriaProdutoAlterado>(new AlterarNomeCategoriaProduto(1, "Agroquimicos"));
                Assert.Equal((1, "Agroquimicos"), (a.Identidade, a.NovoNome));
                Assert.Equal("1 Agroquimicos,4 Sementes", Cat(s));
                Assert.Equal(4, s.Evento<CategoriaProdutoDescadastrada>(new DescadastrarCategoriaProduto(4)).Identidade);
                // After deletion, the same identity answers not found.
                Assert.Equal(4, s.Evento<CategoriaProdutoNaoEncontrada>(new DescadastrarCategoriaProduto(4)).Identidade);
                Assert.Equal("1 Agroquimicos", Cat(s));
                // The plain registration was recorded as CadastrarCategoriaProdutoComIdentidade.
                // The failed second deletion added nothing, which leaves four entries.
                Assert.Equal("CadastrarCategoriaProdutoComIdentidade,CadastrarCategoriaProdutoComIdentidade,AlterarNomeCategoriaProduto,DescadastrarCategoriaProduto", Saida(s));
                // The recorded registration carries the identity the system assigned, 1.
                Assert.Equal(1, ((CadastrarCategoriaProdutoComIdentidade)s.Armazem.SaidaSincronizacao[0]).Identidade);
            }
        }

        [Fact]
        public void Categoria_produto_recusa_repetidos_e_desconhecidos_sem_sincronizar()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarCategoriaProduto("A"));
                s.Enviar(new CadastrarCategoriaProduto("B"));
                // Snapshot after the two accepted registrations. None of the refusals below may
                // add to it.
                var saida = Saida(s);
                Assert.Equal("A", s.Evento<NomeCategoriaProdutoJaExiste>(new CadastrarCategoriaProduto("A")).Nome);
                // Both identity 1 and name "B" are taken here, and the answer named is the name
                // clash.
                Assert.Equal("B", s.Evento<NomeCategoriaProdutoJaExiste>(new CadastrarCategoriaProdutoComIdentidade(1, "B")).Nome);
                // With a free name, a taken identity alone is refused.
                Assert.Equal(1, s.Evento<CategoriaProdutoJaExiste>(new CadastrarCategoriaProdutoComIdentidade(1, "C")).Identidade);
                // Renaming category 1 to its own name gives no event.
                Assert.Empty(s.Enviar(new AlterarNomeCategoriaProduto(1, "A")));
                Assert.Equal("B", s.Evento<NomeCategoriaProdutoJaExiste>(new AlterarNomeCategoriaProduto(1, "B")).Nome);
                Assert.Equal(9, s.Evento<CategoriaProdutoNaoEncontrada>(new AlterarNomeCategoriaProduto(9, "X")).Identidade);
                Assert.Equal("1 A,2 B", Cat(s));
                Assert.Equal(saida, Saida(s));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_tipo_produto()
        {
            using (var s = new Sistema())
            {
                // No category is registered in this Sistema, yet the type is stored with category
                // 3, as Tip shows.
                var c = s.Evento<TipoProdutoCadastrado>(new CadastrarTipoProduto("Herbicida", 3));
                Assert.Equal((1, 3, "Herbicida"), (c.Identidade, c.IdentidadeCategoria, c.Nome));
                Assert.Equal(6, s.Evento<TipoProdutoCadastrado>(new CadastrarTipoProdutoComIdentidade(6, "Fungicida", 3)).Identidade);
                var a = s.Evento<NomeTipoProdutoAlterado>(new AlterarNomeTipoProduto(6, "Inseticida"));
                Assert.Equal((6, "Inseticida"), (a.Identidade, a.NovoNome));
                Assert.Equal("1 3 Herbicida,6 3 Inseticida", Tip(s));
                Assert.Equal(1, s.Evento<TipoProdutoDescadastrado>(new DescadastrarTipoProduto(1)).Identidade);
                // Type 1 was just deleted, so renaming it finds nothing.
                Assert.Equal(1, s.Evento<TipoProdutoNaoEncontrado>(new AlterarNomeTipoProduto(1, "X")).Identidade);
                Assert.Equal("6 3 Inseticida", Tip(s));
                Assert.Equal("CadastrarTipoProdutoComIdentidade,CadastrarTipoProdutoComIdentidade,AlterarNomeTipoProduto,DescadastrarTipoProduto", Saida(s));
            }
        }

        [Fact]
        public void Tipo_produto_recusa_repetidos_e_desconhecidos_sem_sincronizar()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarTipoProduto("A", 1));
                s.Enviar(new CadastrarTipoProduto("B", 1));
                var saida = Saida(s);
                // "B" exists under category 1 and is refused under category 2, so type names clash
                // across categories.
                Assert.Equal("B", s.Evento<NomeTipoProdutoJaExiste>(new CadastrarTipoProduto("B", 2)).Nome);
                // Identity 2 was assigned to "B", so registering it again with that identity is
                // refused.
                Assert.Equal(2, s.Evento<TipoProdutoJaExiste>(new CadastrarTipoProdutoComIdentidade(2, "C", 1)).Identidade);
                // Type 2 already has the name "B", so this changes nothing.
                Assert.Empty(s.Enviar(new AlterarNomeTipoProduto(2, "B")));
                Assert.Equal("A", s.Evento<NomeTipoProdutoJaExiste>(new AlterarNomeTipoProduto(2, "A")).Nome);
                Assert.Equal(9, s.Evento<TipoProdutoNaoEncontrado>(new DescadastrarTipoProduto(9)).Identidade);
                Assert.Equal("1 1 A,2 1 B", Tip(s));
                Assert.Equal(saida, Saida(s));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_produto()
        {
            using (var s = new Sistema())
            {
                // The arguments are (name, unit, type), whereas the event tuple starts with the
                // type. No type 2 is registered here.
                var c = s.Evento<ProdutoCadastrado>(new CadastrarProduto("Glifosato", "L", 2));
                Assert.Equal((2, 1, "Glifosato", "L"), (c.IdentidadeTipo, c.Identidade, c.Nome, c.Unidade));
                Assert.Equal(5, s.Evento<ProdutoCadastrado>(new CadastrarProdutoComIdentidade(5, "Atrazina", "kg", 2)).Identidade);
                Assert.Equal("Glifosato 480", s.Evento<NomeProdutoAlterado>(new AlterarNomeProduto(1, "Glifosato 480")).NovoNome);
                Assert.Equal("mL", s.Evento<UnidadeProdutoAlterado>(new AlterarUnidadeProduto(1, "mL")).NovaUnidade);
                // AlterarProduto answers part by part, name then unit, giving exactly two events
                // when both change.
                var e = s.Enviar(new AlterarProduto(5, "Atrazina 500", "L"));
                Assert.Equal("Atrazina 500", Assert.IsType<NomeProdutoAlterado>(e[0]).NovoNome);
                Assert.Equal("L", Assert.IsType<UnidadeProdutoAlterado>(e[1]).NovaUnidade);
                Assert.Equal(2, e.Count);
                Assert.Equal("1 2 Glifosato 480 mL,5 2 Atrazina 500 L", Pro(s));
                Assert.Equal(5, s.Evento<ProdutoDescadastrado>(new DescadastrarProduto(5)).Identidade);
                Assert.Equal(5, s.Evento<ProdutoNaoEncontrado>(new AlterarUnidadeProduto(5, "kg")).Identidade);
                Assert.Equal("1 2 Glifosato 480 mL", Pro(s));
                // Seven entries: two registrations, one rename, one unit change, two from
                // AlterarProduto, and one deletion. The refused unit change adds none.
                Assert.Equal(7, s.Armazem.SaidaSincronizacao.Count);
            }
        }

        [Fact]
        public void Produto_recusa_repetidos_desconhecidos_e_alterar_produto_responde_cada_parte()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarProduto("A", "L", 1));
                s.Enviar(new CadastrarProduto("B", "kg", 1));
                var saida = Saida(s);
                // Identity 3 is free, but the name "A" is taken.
                Assert.Equal("A", s.Evento<NomeProdutoJaExiste>(new CadastrarProdutoComIdentidade(3, "A", "L", 1)).Nome);
                Assert.Equal(2, s.Evento<ProdutoJaExiste>(new CadastrarProdutoComIdentidade(2, "C", "L", 1)).Identidade);
                Assert.Empty(s.Enviar(new AlterarNomeProduto(1, "A")));
                Assert.Empty(s.Enviar(new AlterarUnidadeProduto(1, "L")));
                // Name and unit both match the stored values, so the combined command answers with
                // nothing.
                Assert.Empty(s.Enviar(new AlterarProduto(1, "A", "L")));
                Assert.Equal("B", s.Evento<NomeProdutoJaExiste>(new AlterarNomeProduto(1, "B")).Nome);
                Assert.Equal(9, s.Evento<ProdutoNaoEncontrado>(new DescadastrarProduto(9)).Identidade);
                // An unknown identity gives one not-found per part, both echoing 9.
                Assert.Equal(new[] { 9, 9 }, s.Enviar(new AlterarProduto(9, "X", "t")).Cast<ProdutoNaoEncontrado>().Select(x => x.Identidade));
                Assert.Equal("1 1 A L,2 1 B kg", Pro(s));
                // None of the refusals or no-ops above reached the output.
                Assert.Equal(saida, Saida(s));

                // Each part answers on its own: a taken name does not stop the unit.
                var e = s.Enviar(new AlterarProduto(1, "B", "t"));
                Assert.Equal("B", Assert.IsType<NomeProdutoJaExiste>(e[0]).Nome);
                Assert.Equal("t", Assert.IsType<UnidadeProdutoAlterado>(e[1]).NovaUnidade);
                // Product 2's unit is already "kg" and "C" is free, so only the rename answers.
                Assert.Equal("C", s.Evento<NomeProdutoAlterado>(new AlterarProduto(2, "C", "kg")).NovoNome);
                Assert.Equal("1 1 A t,2 1 C kg", Pro(s));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_receita()
        {
            using (var s = new Sistema())
            {
                // No products are registered here, yet the recipe is stored with products 1 and 2.
                var c = s.Evento<ReceitaCadastrada>(new CadastrarReceita("Dessecacao", Itens((1, 2.5), (2, 1))));
                Assert.Equal((1, "Dessecacao"), (c.Identidade, c.Nome));
                // The event keeps item order; Invariant formatting prints 2.5 with a dot.
                Assert.Equal(new[] { "1:2.5", "2:1" }, c.Items.Select(i => FormattableString.Invariant($"{i.Produto}:{i.Concentracao}")));
                // A null item list at registration comes back as an empty one.
                Assert.Empty(s.Evento<ReceitaCadastrada>(new CadastrarReceitaComIdentidade(8, "Pos", null)).Items);
                Assert.Equal("Pos emergente", s.Evento<NomeReceitaAlterado>(new AlterarNomeReceita(8, "Pos emergente")).NovoNome);
                // The new list replaces the old one entirely: recipe 8 goes from no items to
                // [3:4].
                var a = s.Evento<ItemsReceitaAlterado>(new AlterarItemsReceita(8, Itens((3, 4))));
                Assert.Equal((8, 3, 4.0), (a.Identidade, a.NovosItems.Single().Produto, a.NovosItems.Single().Concentracao));
                Assert.Equal("1 Dessecacao [1:2.5 2:1],8 Pos emergente [3:4]", Rec(s));
                Assert.Equal(1, s.Evento<ReceitaDescadastrada>(new DescadastrarReceita(1)).Identidade);
                // Recipe 1 is gone, so even a null list answers not found.
                Assert.Equal(1, s.Evento<ReceitaNaoEncontrada>(new AlterarItemsReceita(1, null)).Identidade);
                Assert.Equal("8 Pos emergente [3:4]", Rec(s));
                Assert.Equal("CadastrarReceitaComIdentidade,CadastrarReceitaComIdentidade,AlterarNomeReceita,AlterarItemsReceita,DescadastrarReceita", Saida(s));
            }
        }

        [Fact]
        public void Receita_recusa_repetidos_e_desconhecidos_e_itens_nulos_esvaziam_a_receita()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarReceita("A", Itens((1, 2))));
                s.Enviar(new CadastrarReceita("B", null));
                var saida = Saida(s);
                // Only the name is compared here; an empty item list does not avoid the clash.
                Assert.Equal("B", s.Evento<NomeReceitaJaExiste>(new CadastrarReceita("B", Itens())).Nome);
                Assert.Equal(1, s.Evento<ReceitaJaExiste>(new CadastrarReceitaComIdentidade(1, "C", null)).Identidade);
                Assert.Empty(s.Enviar(new AlterarNomeReceita(1, "A")));
                Assert.Equal("B", s.Evento<NomeReceitaJaExiste>(new AlterarNomeReceita(1, "B")).Nome);
                // Itens builds new item objects, yet nothing changes, so items are compared by
                // content.
                Assert.Empty(s.Enviar(new AlterarItemsReceita(1, Itens((1, 2)))));
                // Recipe B was registered with null and stored empty, so null again counts as no
                // change.
                Assert.Empty(s.Enviar(new AlterarItemsReceita(2, null)));
                Assert.Equal(9, s.Evento<ReceitaNaoEncontrada>(new DescadastrarReceita(9)).Identidade);
                Assert.Equal("1 A [1:2],2 B []", Rec(s));
                Assert.Equal(saida, Saida(s));

                // Mended slip: a null item list clears the items; sent again it changes nothing.
                var e = s.Evento<ItemsReceitaAlterado>(new AlterarItemsReceita(1, null));
                // The event names the recipe whose items were cleared.
                Assert.Equal(1, e.Identidade);
                Assert.Equal("1 A [],2 B []", Rec(s));
                Assert.Empty(s.Enviar(new AlterarItemsReceita(1, null)));
                // Only the clearing appended an entry; the repeat added none.
                Assert.Equal(saida + ",AlterarItemsReceita", Saida(s));
            }
        }

        [Fact]
        public void Descadastrar_e_recusado_enquanto_referenciado()
        {
            using (var s = new Sistema())
            {
                // categoria 1 <- tipo 1 <- produto 1 <- receita 1 <- receita da operacao 1
                s.Enviar(new CadastrarCategoriaProduto("Defensivos"));
                s.Enviar(new CadastrarTipoProduto("Herbicida", 1));
                s.Enviar(new CadastrarProduto("Glifosato", "L", 1));
                s.Enviar(new CadastrarReceita("Dessecacao", Itens((1, 2))));
                s.Enviar(new CadastrarTipoAtividade("Preparo"));
                s.Enviar(new CadastrarAplicativo("Campo"));
                s.Enviar(new CadastrarAtividade(1, "Pulverizar", 1));
                s.Enviar(new CadastrarOperacao(1, "Aplicar", null, null));
                // The link must answer with exactly one event, so the chain is in place before the
                // refusals are tested.
                Assert.Single(s.Enviar(new CadastrarReceitaOperacao(1, 1)));

                // Each level has a dependent above it, so each deletion is refused with its own
                // identity echoed.
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarReceitaComSubordinados>(new DescadastrarReceita(1)).Identidade);
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarProdutoComSubordinados>(new DescadastrarProduto(1)).Identidade);
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarTipoProdutoComSubordinados>(new DescadastrarTipoProduto(1)).Identidade);
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarCategoriaProdutoComSubordinados>(new DescadastrarCategoriaProduto(1)).Identidade);
                // The refusals left every record in place.
                Assert.Equal("1 Dessecacao [1:2]", Rec(s));
                Assert.Equal("1 1 Glifosato L", Pro(s));
                Assert.Equal("1 1 Herbicida", Tip(s));
                Assert.Equal("1 Defensivos", Cat(s));

                // Removal must go top down: the operation link first, then recipe, product, type
                // and category. Any other order repeats the refusals above.
                s.Enviar(new DescadastrarReceitaOperacao(1, 1));
                s.Evento<ReceitaDescadastrada>(new DescadastrarReceita(1));
                s.Evento<ProdutoDescadastrado>(new DescadastrarProduto(1));
                s.Evento<TipoProdutoDescadastrado>(new DescadastrarTipoProduto(1));
                s.Evento<CategoriaProdutoDescadastrada>(new DescadastrarCategoriaProduto(1));
                // All four readers return "" on an empty store, so their concatenation is "" only
                // when every record is gone.
                Assert.Equal("", Rec(s) + Pro(s) + Tip(s) + Cat(s));
            }
        }
    }
}
