using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoReceitaOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Xunit;

namespace Tests
{
    public class ModuloAtividadeOperacoesTiposTestes
    {
        /// <summary>
        /// Reads an aggregate by type and identity. The cast lets a null through unchanged, which
        /// is what makes Assert.Null work after a removal; a stored object of another type would
        /// throw InvalidCastException instead.
        /// </summary>
        private static T Ler<T>(Sistema s, object id) where T : class => (T)s.Armazem.Ler(typeof(T), id);

        /// <summary>
        /// An activity needs an application and an activity type to exist first, so both are
        /// registered here and their identities are passed on. All three names derive from nome;
        /// for example, "Gradagem" gives "App Gradagem" and "Tipo Gradagem".
        /// </summary>
        private static int Atividade(Sistema s, string nome = "Gradagem")
        {
            var app = s.Evento<AplicativoCadastrado>(new CadastrarAplicativo("App " + nome)).Identidade;
            var tipo = s.Evento<TipoAtividadeCadastrada>(new CadastrarTipoAtividade("Tipo " + nome)).Identidade;
            return s.Evento<AtividadeCadastrada>(new CadastrarAtividade(tipo, nome, app)).Identidade;
        }

        /// <summary>
        /// Gives each operation its own activity named after it. For example, "Op A" builds
        /// activity "At Op A" with application "App At Op A", so the names along the chain differ
        /// for each operation.
        /// </summary>
        private static int Operacao(Sistema s, string nome) =>
            s.Evento<OperacaoCadastrada>(new CadastrarOperacao(Atividade(s, "At " + nome), nome, null, null)).Identidade;

        /// <summary>
        /// Builds a command with fixed characteristics, where only the minimum transit speed and
        /// the recommendation vary. The creation test reads these values back as transit rpm
        /// minimum 1000, work rpm minimum 1800, and speeds {vMin, 12.5, 6, null}. The last test
        /// resends the same values to check that they count as no change.
        /// </summary>
        private static CadastrarTipoImplementoAtividade Tia(int tipo, int atividade, float? vMin, string rec = null) =>
            new CadastrarTipoImplementoAtividade(tipo, atividade, 1000, 1500, vMin, 12.5f, 1800, 2000, 6, null, rec);

        /// <summary>
        /// Registers the company and the role before the person, in the same Sistema, and returns
        /// the new person's identity for the responsible-person commands.
        /// </summary>
        private static int Pessoa(Sistema s)
        {
            s.Enviar(new CadastrarEmpresa("E", "Brasil", "SP", "Guarulhos"));
            s.Enviar(new CadastrarCargo("Gerente"));
            return s.Evento<PessoaCadastrada>(new CadastrarPessoa("Ana", 1, 1, 0, "ana", "x")).Identidade;
        }

        /// <summary>
        /// Covers the successful path of every operation command, then checks that 9 entries from
        /// the Operacoes namespace reached the synchronization output.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_operacao()
        {
            using (var s = new Sistema())
            {
                var at = Atividade(s);
                var c = s.Evento<OperacaoCadastrada>(new CadastrarOperacao(at, "Op A", "Poeira", "Mascara"));
                Assert.Equal((at, "Op A", "Poeira", "Mascara"), (c.IdentidadeAtividade, c.Nome, c.Risco, c.Prevencao));
                // CadastrarOperacaoComIdentidade keeps the identity it is given, 7, instead of
                // assigning one; the later AlterarOperacao and Ler calls address the operation by
                // that number.
                Assert.Equal(7, s.Evento<OperacaoCadastrada>(new CadastrarOperacaoComIdentidade(7, at, "Op B", null, null)).Identidade);
                var id = new IdentidadeOperacao(c.Identidade);

                Assert.Equal("Op A2", s.Evento<NomeOperacaoAlterado>(new AlterarNomeOperacao(c.Identidade, "Op A2")).NovoNome);
                var r = s.Evento<RecomendacaoOperacaoAlterada>(new AlterarRecomendacaoOperacao(c.Identidade, "Ruido", null));
                Assert.Equal(("Ruido", null), (r.Risco, r.Prevencao));
                // AlterarOperacao answers with the name event first and the recommendation event
                // second, so e[0] and e[1] are matched by position.
                var e = s.Enviar(new AlterarOperacao(7, "Op B2", "Calor", "Agua"));
                Assert.Equal("Op B2", Assert.IsType<NomeOperacaoAlterado>(e[0]).NovoNome);
                Assert.Equal("Agua", Assert.IsType<RecomendacaoOperacaoAlterada>(e[1]).Prevencao);

                var p = Pessoa(s);
                s.Evento<ResponsavelOperacaoAdicionado>(new AdicionarResponsavelOperacao(c.Identidade, p));
                var op = Ler<Operacao>(s, id);
                // Setting only the risk leaves the prevention instructions null, inside a
                // recommendation that still exists.
                Assert.Equal(("Op A2", "Ruido", null), (op.Nome.Valor, op.Recomendacao.DescricaoRisco, op.Recomendacao.InstrucoesPrevencao));
                Assert.Equal(new IdentidadePessoa(p), Assert.Single(op.Responsaveis));
                Assert.Equal("Calor", Ler<Operacao>(s, new IdentidadeOperacao(7)).Recomendacao.DescricaoRisco);

                s.Evento<ResponsavelOperacaoRemovido>(new RemoverResponsavelOperacao(c.Identidade, p));
                Assert.Empty(Ler<Operacao>(s, id).Responsaveis);
                // Removal answers with the same identity. Afterwards, Ler gives null and a rename
                // of that identity gives OperacaoNaoEncontrada.
                Assert.Equal(c.Identidade, s.Evento<OperacaoDescadastrada>(new DescadastrarOperacao(c.Identidade)).Identidade);
                Assert.Null(Ler<Operacao>(s, id));
                s.Evento<OperacaoNaoEncontrada>(new AlterarNomeOperacao(c.Identidade, "Z"));
                // Nine equals one entry per successful change: the two creations, the rename, the
                // recommendation change, the two parts of AlterarOperacao, adding and removing the
                // responsible person, and the removal. The failed rename adds nothing, and the
                // event types live in Operacoes.Eventos, which the EndsWith filter leaves out.
                Assert.Equal(9, s.Armazem.SaidaSincronizacao.Count(x => x.GetType().Namespace.EndsWith("Operacoes")));
            }
        }

        /// <summary>
        /// Checks each rejection an operation command can give, and that the rejected commands
        /// leave the stored state as it was.
        /// </summary>
        [Fact]
        public void Operacao_recusa_duplicatas_desconhecidos_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                var at = Atividade(s);
                var a = s.Evento<OperacaoCadastrada>(new CadastrarOperacao(at, "Op A", null, null)).Identidade;
                var b = s.Evento<OperacaoCadastrada>(new CadastrarOperacao(at, "Op B", null, null)).Identidade;
                // When the name is taken and activity 99 is unknown, the answer is
                // NomeOperacaoJaExiste; with a fresh name, the same activity gives
                // AtividadeNaoEncontrada.
                Assert.Equal("Op A", s.Evento<NomeOperacaoJaExiste>(new CadastrarOperacao(99, "Op A", null, null)).Nome);
                Assert.Equal(99, s.Evento<AtividadeNaoEncontrada>(new CadastrarOperacao(99, "Op C", null, null)).Identidade);
                // Reusing identity b is refused even though the name "Op C" is free.
                Assert.Equal(b, s.Evento<OperacaoJaExiste>(new CadastrarOperacaoComIdentidade(b, at, "Op C", null, null)).Identidade);
                Assert.Equal("Op B", s.Evento<NomeOperacaoJaExiste>(new AlterarNomeOperacao(a, "Op B")).Nome);
                // The rename to a taken name left the stored name as it was.
                Assert.Equal("Op A", Ler<Operacao>(s, new IdentidadeOperacao(a)).Nome.Valor);

                // Every command sent to the unknown operation 50 answers OperacaoNaoEncontrada,
                // including removal.
                s.Evento<OperacaoNaoEncontrada>(new AlterarRecomendacaoOperacao(50, "r", "p"));
                s.Evento<OperacaoNaoEncontrada>(new AdicionarResponsavelOperacao(50, 1));
                s.Evento<OperacaoNaoEncontrada>(new RemoverResponsavelOperacao(50, 1));
                s.Evento<OperacaoNaoEncontrada>(new DescadastrarOperacao(50));
                // With a known operation, the unknown person 9 is reported both when adding and
                // when removing a responsible person.
                Assert.Equal(9, s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelOperacao(a, 9)).Identidade);
                Assert.Equal(9, s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelOperacao(a, 9)).Identidade);

                // An operation recipe that points at operation a causes its removal to be refused,
                // and the operation is still stored afterwards.
                var rec = s.Evento<ReceitaCadastrada>(new CadastrarReceita("R", new ItemReceitaReceita[0])).Identidade;
                s.Evento<ReceitaOperacaoCadastrado>(new CadastrarReceitaOperacao(rec, a));
                Assert.Equal(a, s.Evento<NaoPermitidoDescadastrarOperacaoComSubordinados>(new DescadastrarOperacao(a)).Identidade);
                Assert.NotNull(Ler<Operacao>(s, new IdentidadeOperacao(a)));
            }
        }

        /// <summary>
        /// Commands that would leave an operation as it is return no events and queue nothing for
        /// synchronization.
        /// </summary>
        [Fact]
        public void Operacao_sem_mudanca_nao_responde_nem_grava()
        {
            using (var s = new Sistema())
            {
                var at = Atividade(s);
                var a = s.Evento<OperacaoCadastrada>(new CadastrarOperacao(at, "Op A", "r", "p")).Identidade;
                var p = Pessoa(s);
                s.Evento<ResponsavelOperacaoAdicionado>(new AdicionarResponsavelOperacao(a, p));
                // Records the length of the synchronization output after setup; only the real
                // changes made later may add to it.
                var saida = s.Armazem.SaidaSincronizacao.Count;

                Assert.Empty(s.Enviar(new AlterarNomeOperacao(a, "Op A")));
                Assert.Empty(s.Enviar(new AlterarRecomendacaoOperacao(a, "r", "p")));
                Assert.Empty(s.Enviar(new AdicionarResponsavelOperacao(a, p)));
                Assert.Empty(s.Enviar(new AlterarOperacao(a, "Op A", "r", "p")));
                // Removing the responsible person succeeds once; repeating the removal is then a
                // no-op, not an error.
                s.Evento<ResponsavelOperacaoRemovido>(new RemoverResponsavelOperacao(a, p));
                Assert.Empty(s.Enviar(new RemoverResponsavelOperacao(a, p)));
                var r = s.Evento<RecomendacaoOperacaoAlterada>(new AlterarRecomendacaoOperacao(a, null, null));
                Assert.Equal((null, null), (r.Risco, r.Prevencao));
                // Clearing both risk and prevention removes the recommendation entirely, rather
                // than keeping one that holds two nulls.
                Assert.Null(Ler<Operacao>(s, new IdentidadeOperacao(a)).Recomendacao);
                Assert.Empty(s.Enviar(new AlterarRecomendacaoOperacao(a, null, null)));
                // Two entries over the earlier count: the removal of the responsible person and
                // the clearing of the recommendation. The six no-op sends add none.
                Assert.Equal(saida + 2, s.Armazem.SaidaSincronizacao.Count);
            }
        }

        /// <summary>
        /// AlterarOperacao reports the name and the recommendation separately, so one part can be
        /// refused while the other still applies.
        /// </summary>
        [Fact]
        public void AlterarOperacao_responde_cada_parte_por_si()
        {
            using (var s = new Sistema())
            {
                var at = Atividade(s);
                var a = s.Evento<OperacaoCadastrada>(new CadastrarOperacao(at, "Op A", null, null)).Identidade;
                s.Evento<OperacaoCadastrada>(new CadastrarOperacao(at, "Op B", null, null));

                // "Op B" is taken, so the name part answers NomeOperacaoJaExiste while the
                // recommendation part still applies; the list holds both events, in that order.
                var e = s.Enviar(new AlterarOperacao(a, "Op B", "r", "p"));
                Assert.Equal(2, e.Count);
                Assert.IsType<NomeOperacaoJaExiste>(e[0]);
                Assert.Equal("r", Assert.IsType<RecomendacaoOperacaoAlterada>(e[1]).Risco);
                // Now the name is free and the recommendation already equals "r" and "p", so the
                // rename is the change being checked.
                Assert.Equal("Op C", s.Evento<NomeOperacaoAlterado>(new AlterarOperacao(a, "Op C", "r", "p")).NovoNome);
                var op = Ler<Operacao>(s, new IdentidadeOperacao(a));
                Assert.Equal(("Op C", "p"), (op.Nome.Valor, op.Recomendacao.InstrucoesPrevencao));
                // For the unknown operation 77, every event returned must be
                // OperacaoNaoEncontrada.
                Assert.All(s.Enviar(new AlterarOperacao(77, "X", "r", "p")), x => Assert.IsType<OperacaoNaoEncontrada>(x));
            }
        }

        /// <summary>
        /// Creates, refuses and removes links between recipes and operations; a link is keyed by
        /// the recipe and the operation together.
        /// </summary>
        [Fact]
        public void Cadastrar_e_descadastrar_receita_operacao()
        {
            using (var s = new Sistema())
            {
                var op = Operacao(s, "Op A");
                var r1 = s.Evento<ReceitaCadastrada>(new CadastrarReceita("R1", new ItemReceitaReceita[0])).Identidade;
                var r2 = s.Evento<ReceitaCadastrada>(new CadastrarReceita("R2", new ItemReceitaReceita[0])).Identidade;
                var c = s.Evento<ReceitaOperacaoCadastrado>(new CadastrarReceitaOperacao(r1, op));
                Assert.Equal((r1, op), (c.Receita, c.Operacao));
                s.Evento<ReceitaOperacaoCadastrado>(new CadastrarReceitaOperacao(r2, op));
                // Two recipes on the same operation make two separate links.
                Assert.Equal(2, s.Armazem.Todos(typeof(ReceitaOperacao)).Count);

                // The same pair sent again is refused and the answer names the recipe. When both
                // recipe 9 and operation 9 are unknown, the recipe is the one reported; with a
                // known recipe, operation 9 is reported.
                Assert.Equal(r1, s.Evento<ReceitaOperacaoJaExiste>(new CadastrarReceitaOperacao(r1, op)).Receita);
                Assert.Equal(9, s.Evento<ReceitaNaoEncontrada>(new CadastrarReceitaOperacao(9, 9)).Identidade);
                Assert.Equal(9, s.Evento<OperacaoNaoEncontrada>(new CadastrarReceitaOperacao(r1, 9)).Identidade);

                var d = s.Evento<ReceitaOperacaoDescadastrado>(new DescadastrarReceitaOperacao(r1, op));
                Assert.Equal((r1, op), (d.Receita, d.Operacao));
                // Removing the r1 link leaves exactly the r2 link, whose identity carries the
                // recipe.
                var resta = Assert.IsType<ReceitaOperacao>(Assert.Single(s.Armazem.Todos(typeof(ReceitaOperacao))));
                Assert.Equal(r2, resta.Identidade.Receita.Valor);
                s.Evento<ReceitaOperacaoNaoEncontrado>(new DescadastrarReceitaOperacao(r1, op));
                // Three synchronized commands: the two link creations and the one removal. The
                // duplicate, the unknown identities and the repeated removal add none.
                Assert.Equal(3, s.Armazem.SaidaSincronizacao.Count(x => x is CadastrarReceitaOperacao || x is DescadastrarReceitaOperacao));
            }
        }

        /// <summary>
        /// Creates, renames and removes activity types, and checks that a rename is also queued for
        /// synchronization.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_tipo_atividade()
        {
            using (var s = new Sistema())
            {
                var a = s.Evento<TipoAtividadeCadastrada>(new CadastrarTipoAtividade("Preparo"));
                Assert.Equal("Preparo", a.Nome);
                Assert.Equal(20, s.Evento<TipoAtividadeCadastrada>(new CadastrarTipoAtividadeComIdentidade(20, "Plantio")).Identidade);
                var n = s.Evento<NomeTipoAtividadeAlterado>(new AlterarNomeTipoAtividade(a.Identidade, "Preparo solo"));
                Assert.Equal((a.Identidade, "Preparo solo"), (n.Identidade, n.NovoNome));
                Assert.Equal("Preparo solo", Ler<TipoAtividade>(s, new IdentidadeTipoAtividade(a.Identidade)).Nome.Valor);
                Assert.Contains(s.Armazem.SaidaSincronizacao, x => x is AlterarNomeTipoAtividade);

                // After type 20 is removed, both a rename and a removal of it answer
                // TipoAtividadeNaoEncontrada.
                s.Evento<TipoAtividadeDescadastrada>(new DescadastrarTipoAtividade(20));
                Assert.Null(Ler<TipoAtividade>(s, new IdentidadeTipoAtividade(20)));
                s.Evento<TipoAtividadeNaoEncontrada>(new AlterarNomeTipoAtividade(20, "X"));
                s.Evento<TipoAtividadeNaoEncontrada>(new DescadastrarTipoAtividade(20));
            }
        }

        /// <summary>
        /// Activity types refuse taken names and taken identities, ignore a rename to the current
        /// name, and cannot be removed while an activity uses them.
        /// </summary>
        [Fact]
        public void Tipo_atividade_recusa_duplicatas_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                var a = s.Evento<TipoAtividadeCadastrada>(new CadastrarTipoAtividade("Preparo")).Identidade;
                var b = s.Evento<TipoAtividadeCadastrada>(new CadastrarTipoAtividade("Plantio")).Identidade;
                // A taken name is refused both when the identity is assigned and when it is given,
                // here 30.
                s.Evento<NomeTipoAtividadeJaExiste>(new CadastrarTipoAtividade("Preparo"));
                s.Evento<NomeTipoAtividadeJaExiste>(new CadastrarTipoAtividadeComIdentidade(30, "Preparo"));
                // Identity b is refused even with a free name.
                Assert.Equal(b, s.Evento<TipoAtividadeJaExiste>(new CadastrarTipoAtividadeComIdentidade(b, "Outro")).Identidade);
                Assert.Equal("Plantio", s.Evento<NomeTipoAtividadeJaExiste>(new AlterarNomeTipoAtividade(a, "Plantio")).Nome);
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // Renaming to the current name returns no events and leaves the length of the
                // synchronization output unchanged.
                Assert.Empty(s.Enviar(new AlterarNomeTipoAtividade(a, "Preparo")));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // Only the first two types were stored; none of the refused commands stored
                // anything.
                Assert.Equal(2, s.Armazem.Todos(typeof(TipoAtividade)).Count);

                var app = s.Evento<AplicativoCadastrado>(new CadastrarAplicativo("App")).Identidade;
                s.Evento<AtividadeCadastrada>(new CadastrarAtividade(a, "Gradagem", app));
                // The activity registered on type a blocks the removal of that type.
                Assert.Equal(a, s.Evento<NaoPermitidoDescadastrarTipoAtividadeComSubordinados>(new DescadastrarTipoAtividade(a)).Identidade);
                Assert.NotNull(Ler<TipoAtividade>(s, new IdentidadeTipoAtividade(a)));
            }
        }

        /// <summary>
        /// Implement types are created with and without a checklist, renamed, moved to another
        /// checklist or to none, and removed.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_reassociar_e_descadastrar_tipo_implemento()
        {
            using (var s = new Sistema())
            {
                var ck1 = s.Evento<ChecklistImplementoCadastrado>(new CadastrarChecklistImplemento("CK1")).Identidade;
                var ck2 = s.Evento<ChecklistImplementoCadastrado>(new CadastrarChecklistImplemento("CK2")).Identidade;
                var c = s.Evento<TipoImplementoCadastrado>(new CadastrarTipoImplemento("Grade", ck1));
                Assert.Equal(("Grade", ck1), (c.Nome, c.Checklist));
                // The synchronized form of CadastrarTipoImplemento is a
                // CadastrarTipoImplementoComIdentidade carrying the identity assigned here, the
                // name and the checklist; it is the only one queued so far.
                var sinc = Assert.Single(s.Armazem.SaidaSincronizacao.OfType<CadastrarTipoImplementoComIdentidade>());
                Assert.Equal((c.Identidade, "Grade", ck1), (sinc.Identidade, sinc.Nome, sinc.ChecklistImplemento));
                // A given identity with a null checklist is accepted, and the event reports the
                // null.
                var d = s.Evento<TipoImplementoCadastrado>(new CadastrarTipoImplementoComIdentidade(30, "Pulv", null));
                Assert.Equal((30, null), (d.Identidade, d.Checklist));

                s.Evento<NomeTipoImplementoAlterado>(new AlterarNomeTipoImplemento(c.Identidade, "Grade aradora"));
                var re = s.Evento<ChecklistImplementoReassociado>(new ReassociarChecklistImplemento(c.Identidade, ck2));
                Assert.Equal(ck2, re.NovoChecklistImplemento);
                var t = Ler<TipoImplemento>(s, new IdentidadeTipoImplemento(c.Identidade));
                Assert.Equal(("Grade aradora", ck2), (t.Nome.Valor, t.ChecklistImplemento.Valor));
                // Reassociating to null detaches the checklist, so the stored ChecklistImplemento
                // itself becomes null.
                Assert.Null(s.Evento<ChecklistImplementoReassociado>(new ReassociarChecklistImplemento(c.Identidade, null)).NovoChecklistImplemento);
                Assert.Null(Ler<TipoImplemento>(s, new IdentidadeTipoImplemento(c.Identidade)).ChecklistImplemento);

                s.Evento<TipoImplementoDescadastrado>(new DescadastrarTipoImplemento(c.Identidade));
                Assert.Null(Ler<TipoImplemento>(s, new IdentidadeTipoImplemento(c.Identidade)));
                // After the removal, every command on that implement type answers
                // TipoImplementoNaoEncontrado.
                s.Evento<TipoImplementoNaoEncontrado>(new AlterarNomeTipoImplemento(c.Identidade, "X"));
                s.Evento<TipoImplementoNaoEncontrado>(new ReassociarChecklistImplemento(c.Identidade, null));
                s.Evento<TipoImplementoNaoEncontrado>(new DescadastrarTipoImplemento(c.Identidade));
            }
        }

        /// <summary>
        /// Implement types refuse taken names, taken identities and unknown checklists, ignore
        /// changes to their current values, and cannot be removed while an implement-per-activity
        /// record uses them.
        /// </summary>
        [Fact]
        public void Tipo_implemento_recusa_duplicatas_checklist_desconhecido_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                var ck = s.Evento<ChecklistImplementoCadastrado>(new CadastrarChecklistImplemento("CK")).Identidade;
                var a = s.Evento<TipoImplementoCadastrado>(new CadastrarTipoImplemento("Grade", ck)).Identidade;
                var b = s.Evento<TipoImplementoCadastrado>(new CadastrarTipoImplemento("Plantadeira", null)).Identidade;
                s.Evento<NomeTipoImplementoJaExiste>(new CadastrarTipoImplemento("Grade", null));
                s.Evento<NomeTipoImplementoJaExiste>(new CadastrarTipoImplementoComIdentidade(40, "Grade", null));
                Assert.Equal(b, s.Evento<TipoImplementoJaExiste>(new CadastrarTipoImplementoComIdentidade(b, "Outro", null)).Identidade);
                Assert.Equal("Plantadeira", s.Evento<NomeTipoImplementoJaExiste>(new AlterarNomeTipoImplemento(a, "Plantadeira")).Nome);
                // The unknown checklist 7 is refused, and the answer carries its identity.
                Assert.Equal(7, s.Evento<ChecklistImplementoNaoEncontrado>(new ReassociarChecklistImplemento(a, 7)).Identidade);
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // The same name, the same checklist, and null to null all count as no change: they
                // give no events and no synchronization entries.
                Assert.Empty(s.Enviar(new AlterarNomeTipoImplemento(a, "Grade")));
                Assert.Empty(s.Enviar(new ReassociarChecklistImplemento(a, ck)));
                Assert.Empty(s.Enviar(new ReassociarChecklistImplemento(b, null)));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                var t = Ler<TipoImplemento>(s, new IdentidadeTipoImplemento(a));
                // None of the refused or no-op commands altered the stored name or checklist.
                Assert.Equal(("Grade", ck), (t.Nome.Valor, t.ChecklistImplemento.Valor));

                // The implement-per-activity record that uses type a blocks the removal of that
                // type.
                s.Evento<TipoImplementoAtividadeCadastrado>(Tia(a, Atividade(s), null));
                Assert.Equal(a, s.Evento<NaoPermitidoDescadastrarTipoImplementoComSubordinados>(new DescadastrarTipoImplemento(a)).Identidade);
                Assert.NotNull(Ler<TipoImplemento>(s, new IdentidadeTipoImplemento(a)));
            }
        }

        /// <summary>
        /// Implement-type-per-activity records, keyed by implement type and activity, are created,
        /// have their characteristics and recommendation changed, and are removed.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_tipo_implemento_atividade()
        {
            using (var s = new Sistema())
            {
                var at = Atividade(s);
                var ti = s.Evento<TipoImplementoCadastrado>(new CadastrarTipoImplemento("Grade", null)).Identidade;
                var c = s.Evento<TipoImplementoAtividadeCadastrado>(Tia(ti, at, 5.5f, "Baixa"));
                // Tia maps its arguments to transit rpm minimum 1000 and work rpm minimum 1800. It
                // maps the speeds to transit minimum 5.5, transit maximum 12.5, work minimum 6 and
                // work maximum null.
                Assert.Equal((ti, at, 1000f, 1800f), (c.TipoImplemento, c.Atividade, c.RpmMinimoTranslado.Value, c.RpmMinimoTrabalho.Value));
                Assert.Equal(new float?[] { 5.5f, 12.5f, 6, null },
                    new[] { c.VelocidadeMinimoTranslado, c.VelocidadeMaximoTranslado, c.VelocidadeMinimoTrabalho, c.VelocidadeMaximoTrabalho });
                // The record's identity combines the implement type identity and the activity
                // identity.
                var id = new IdentidadeTipoImplementoAtividade(new IdentidadeTipoImplemento(ti), new IdentidadeAtividade(at));
                Assert.Equal("Baixa", Ler<TipoImplementoAtividade>(s, id).Recomendacao);

                // The null speed here clears the stored transit minimum, and the other values
                // replace the old ones; for example, transit rpm 1000 becomes 900 and work rpm
                // maximum 2000 becomes 2100.
                var a = s.Evento<CaracteristicasTipoImplementoAtividadeAlteradas>(
                    new AlterarCaracteristicasTipoImplementoAtividade(ti, at, 900, 1500, null, 14, 1800, 2100, 6, 9));
                Assert.Equal((900f, null, 14f, 9f), (a.RpmMinimoTranslado.Value, a.VelocidadeMinimaTranslado, a.VelocidadeMaximaTranslado.Value, a.VelocidadeMaximaTrabalho.Value));
                var t = Ler<TipoImplementoAtividade>(s, id);
                // Stored speeds are KilometrePerHour values, so the comparison wraps 14 in one.
                Assert.Equal((900f, null, new KilometrePerHour(14), 2100f), (t.RpmMinimoTranslado.Value, t.VelocidadeMinimaTranslado, t.VelocidadeMaximaTranslado.Value, t.RpmMaximoTrabalho.Value));
                Assert.Equal("Alta", s.Evento<RecomendacaoTipoImplementoAlterada>(new AlterarRecomendacaoTipoImplemento(ti, at, "Alta")).RecomendacaoTipoImplemento);
                Assert.Equal("Alta", Ler<TipoImplementoAtividade>(s, id).Recomendacao);

                // The removal event carries the values last stored, which are the ones set by the
                // characteristics change.
                var d = s.Evento<TipoImplementoAtividadeDescadastrado>(new DescadastrarTipoImplementoAtividade(ti, at));
                Assert.Equal(new float?[] { null, 14, 6, 9 },
                    new[] { d.VelocidadeMinimaTranslado, d.VelocidadeMaximaTranslado, d.VelocidadeMinimaTrabalho, d.VelocidadeMaximaTrabalho });
                Assert.Equal((900f, 2100f), (d.RpmMinimoTranslado.Value, d.RpmMaximoTrabalho.Value));
                Assert.Null(Ler<TipoImplementoAtividade>(s, id));
                // Once the record is removed, the removal, recommendation and characteristics
                // commands all answer TipoImplementoAtividadeNaoEncontrado.
                s.Evento<TipoImplementoAtividadeNaoEncontrado>(new DescadastrarTipoImplementoAtividade(ti, at));
                s.Evento<TipoImplementoAtividadeNaoEncontrado>(new AlterarRecomendacaoTipoImplemento(ti, at, "X"));
                s.Evento<TipoImplementoAtividadeNaoEncontrado>(new AlterarCaracteristicasTipoImplementoAtividade(ti, at, null, null, null, null, null, null, null, null));
            }
        }

        /// <summary>
        /// Unknown implement types and activities are refused without storing anything, and
        /// resending the stored values counts as no change.
        /// </summary>
        [Fact]
        public void Tipo_implemento_atividade_recusa_desconhecidos_e_ignora_o_igual()
        {
            using (var s = new Sistema())
            {
                var at = Atividade(s);
                var ti = s.Evento<TipoImplementoCadastrado>(new CadastrarTipoImplemento("Grade", null)).Identidade;
                // An unknown implement type with a known activity is reported as
                // TipoImplementoNaoEncontrado; when both identities are the unknown 9, the
                // activity is the one reported.
                Assert.Equal(9, s.Evento<TipoImplementoNaoEncontrado>(Tia(9, at, null)).Identidade);
                Assert.Equal(9, s.Evento<AtividadeNaoEncontrada>(Tia(9, 9, null)).Identidade);
                Assert.Empty(s.Armazem.Todos(typeof(TipoImplementoAtividade)));

                s.Evento<TipoImplementoAtividadeCadastrado>(Tia(ti, at, 5.5f, "Baixa"));
                // These are exactly the values Tia stored with 5.5, so no events come back.
                Assert.Empty(s.Enviar(new AlterarCaracteristicasTipoImplementoAtividade(ti, at, 1000, 1500, 5.5f, 12.5f, 1800, 2000, 6, null)));
                Assert.Empty(s.Enviar(new AlterarRecomendacaoTipoImplemento(ti, at, "Baixa")));
                // The unknown activity 8 on an existing implement type is reported as a missing
                // record naming both keys, not as AtividadeNaoEncontrada.
                var e = s.Evento<TipoImplementoAtividadeNaoEncontrado>(new AlterarRecomendacaoTipoImplemento(ti, 8, "X"));
                Assert.Equal((ti, 8), (e.TipoImplemento, e.Atividade));
                s.Evento<TipoImplementoAtividadeNaoEncontrado>(new AlterarCaracteristicasTipoImplementoAtividade(8, at, null, null, null, null, null, null, null, null));
            }
        }
    }
}
