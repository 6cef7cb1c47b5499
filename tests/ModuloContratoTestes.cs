/*
 * Tests drive the contract module only through commands sent to a Sistema and check the events
 * answered and the aggregates left in its Armazem. Base builds the shared fixture of planning,
 * activity, service order, operation and recipe records, plus up to three nested contract levels.
 * Each Fact then registers, changes and removes one level (strategic, tactical, operational, or an
 * operational contract's recipe), or checks refusals, no-op changes and removal order. The small
 * helpers D, N, J and Um keep the tuple assertions short: D and N feed dates, J turns a single
 * answer into comparable text, and Um fetches the single stored aggregate.
 */
using System;
using System.Linq;
using System.Text.Json;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional;
using Solribex.Domain.Application.Messaging;
using Xunit;

namespace Tests
{
    public class ModuloContratoTestes
    {
        /// <summary>
        /// Shorthand statuses shared by the commands and the expected tuples; A is the status every
        /// Base contract is created with.
        /// </summary>
        const StatusContrato A = StatusContrato.Aberto, F = StatusContrato.Fechado;

        /// <summary>
        /// Returns DateTime? rather than DateTime, so the tuples built from it have the same
        /// element types as the nullable DataInicio and DataFim members they are compared with.
        /// </summary>
        internal static DateTime? D(int mes) => new DateTime(2026, mes, 1);

        /// <summary>
        /// A typed null for tuple literals: a tuple literal with a bare null element has no natural
        /// type, so Assert.Equal could not infer its type argument from it.
        /// </summary>
        internal static readonly DateTime? N = null;

        /// <summary>
        /// Assert.Single fails unless the store holds exactly one aggregate of type T, so each call
        /// also asserts that count before casting.
        /// </summary>
        internal static T Um<T>(Sistema s) => (T)Assert.Single(s.Armazem.Todos(typeof(T)));

        // The single event a command answers, as the start prints it.
        internal static string J(Sistema s, Command c)
        {
            // Assert.Single makes the helper fail when the command answers no event or more than
            // one.
            var e = Assert.Single(s.Enviar(c));
            // Serializes with the runtime type, so the event's own properties are written; a
            // missing planning 9, for example, gives PlanejamentoNaoEncontrado{"Identidade":9}.
            return e.GetType().Name + JsonSerializer.Serialize(e, e.GetType());
        }

        // Seed, planning 1, activity type 1, micro planning 1, activity 1, service order 1, operation 1, recipe 1;
        // then as many contract levels as asked: strategic (1,1), tactical (1,1), operational (1,1).
        internal static Sistema Base(int niveis)
        {
            // The start-up records are sent with Enviar and their answers are not checked; only
            // the contract levels below go through Evento with a named event type.
            var s = new Sistema(inicializar: false);
            s.Enviar(new InicializarDados(true));
            s.Enviar(new CadastrarPlanejamento("P"));
            s.Enviar(new CadastrarTipoAtividade("T"));
            s.Enviar(new CadastrarAplicativo("App"));
            s.Enviar(new CadastrarMicroPlanejamento(1, "MP", "MP"));
            s.Enviar(new CadastrarAtividade(1, "At", 1));
            s.Enviar(new CadastrarOrdemServico(1, "OS", "OS"));
            s.Enviar(new CadastrarOperacao(1, "Op", "r", "p"));
            s.Enviar(new CadastrarReceita("R", new ItemReceitaReceita[0]));
            // Each level is keyed by ids 1 and 1 from the records above, and each later level is
            // created only when the one before it is, matching the order the other tests depend
            // on.
            if (niveis > 0) s.Evento<ContratoEstrategicoCadastrado>(new CadastrarContratoEstrategico(1, 1, "CE", null, null, A));
            if (niveis > 1) s.Evento<ContratoTaticoCadastrado>(new CadastrarContratoTatico(1, 1, "CT", null, null, A));
            if (niveis > 2) s.Evento<ContratoOperacionalCadastrado>(new CadastrarContratoOperacional(1, 1, "CO", null, null, A, "m"));
            return s;
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_contrato_estrategico()
        {
            using (var s = Base(0))
            {
                // Base(0) leaves no strategic contract, so this test creates the first one itself,
                // with real dates.
                var c = s.Evento<ContratoEstrategicoCadastrado>(new CadastrarContratoEstrategico(1, 1, "CE", D(1), D(6), A));
                Assert.Equal((1, 1, "CE", D(1), D(6), A), (c.IdentidadePlanejamento, c.IdentidadeTipoAtividade, c.Nome, c.DataInicio, c.DataFim, c.Status));
                s.Evento<NomeContratoEstrategicoAlterado>(new AlterarNomeContratoEstrategico(1, 1, "CE2"));
                s.Evento<DatasContratoEstrategicoAlterado>(new AlterarDatasContratoEstrategico(1, 1, D(2), D(7)));
                s.Evento<StatusContratoEstrategicoAlterado>(new AlterarStatusContratoEstrategico(1, 1, F));
                var e = Um<ContratoEstrategico>(s);
                Assert.Equal(("CE2", D(2), D(7), false), (e.Nome.Valor, e.DataInicio, e.DataFim, e.EstaAberto));
                // Same dates as stored, new name CE2 to CE3 and status F to A, so only the name
                // and status events are expected, in that order.
                var ev = s.Enviar(new AlterarContratoEstrategico(1, 1, "CE3", D(2), D(7), A));
                Assert.Equal(new[] { typeof(NomeContratoEstrategicoAlterado), typeof(StatusContratoEstrategicoAlterado) }, ev.Select(x => x.GetType()));
                e = Um<ContratoEstrategico>(s);
                Assert.Equal(("CE3", D(2), D(7), true), (e.Nome.Valor, e.DataInicio, e.DataFim, e.EstaAberto));
                // The removal event carries the name the contract held last.
                Assert.Equal("CE3", s.Evento<ContratoEstrategicoDescadastrado>(new DescadastrarContratoEstrategico(1, 1)).Nome);
                Assert.Empty(s.Armazem.Todos(typeof(ContratoEstrategico)));
                // Once removed, a later change to the same ids answers the not-found event.
                s.Evento<ContratoEstrategicoNaoEncontrado>(new AlterarStatusContratoEstrategico(1, 1, F));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_contrato_tatico()
        {
            using (var s = Base(1))
            {
                // Created closed with no end date; the status change below to A is what makes
                // EstaAberto true.
                var c = s.Evento<ContratoTaticoCadastrado>(new CadastrarContratoTatico(1, 1, "CT", D(1), N, F));
                Assert.Equal((1, 1, "CT", D(1), N, F), (c.IdentidadeMicroPlanejamento, c.IdentidadeAtividade, c.Nome, c.DataInicio, c.DataFim, c.Status));
                s.Evento<NomeContratoTaticoAlterado>(new AlterarNomeContratoTatico(1, 1, "CT2"));
                s.Evento<DatasContratoTaticoAlterado>(new AlterarDatasContratoTatico(1, 1, D(2), D(3)));
                s.Evento<StatusContratoTaticoAlterado>(new AlterarStatusContratoTatico(1, 1, A));
                var t = Um<ContratoTatico>(s);
                Assert.Equal(("CT2", D(2), D(3), true), (t.Nome.Valor, t.DataInicio, t.DataFim, t.EstaAberto));
                // Name and start stay as stored, while end D(3) to D(4) and status A to F change,
                // so the expected events are dates then status.
                var ev = s.Enviar(new AlterarContratoTatico(1, 1, "CT2", D(2), D(4), F));
                Assert.Equal(new[] { typeof(DatasContratoTaticoAlterado), typeof(StatusContratoTaticoAlterado) }, ev.Select(x => x.GetType()));
                t = Um<ContratoTatico>(s);
                Assert.Equal((D(4), false), (t.DataFim, t.EstaAberto));
                s.Evento<ContratoTaticoDescadastrado>(new DescadastrarContratoTatico(1, 1));
                Assert.Empty(s.Armazem.Todos(typeof(ContratoTatico)));
                s.Evento<ContratoTaticoNaoEncontrado>(new AlterarNomeContratoTatico(1, 1, "X"));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_contrato_operacional()
        {
            using (var s = Base(2))
            {
                // The operational level adds an application map, here created with a start date
                // left empty.
                var c = s.Evento<ContratoOperacionalCadastrado>(new CadastrarContratoOperacional(1, 1, "CO", N, D(5), A, "m1"));
                Assert.Equal((1, 1, "CO", N, D(5), A, "m1"), (c.IdentidadeOrdemServico, c.IdentidadeOperacao, c.Nome, c.DataInicio, c.DataFim, c.Status, c.MapaAplicacao));
                s.Evento<NomeContratoOperacionalAlterado>(new AlterarNomeContratoOperacional(1, 1, "CO2"));
                s.Evento<DatasContratoOperacionalAlterado>(new AlterarDatasContratoOperacional(1, 1, D(2), D(5)));
                s.Evento<StatusContratoOperacionalAlterado>(new AlterarStatusContratoOperacional(1, 1, F));
                s.Evento<MapaAplicacaoContratoOperacionalAlterado>(new AlterarMapaAplicacaoContratoOperacional(1, 1, "m2"));
                var o = Um<ContratoOperacional>(s);
                Assert.Equal(("CO2", D(2), D(5), false, "m2"), (o.Nome.Valor, o.DataInicio, o.DataFim, o.EstaAberto, o.MapaAplicacao));
                // Dates and closed status match the stored values, while name CO2 to CO3 and map
                // m2 to m3 differ, giving only the name and map events.
                var ev = s.Enviar(new AlterarContratoOperacional(1, 1, "CO3", D(2), D(5), F, "m3"));
                Assert.Equal(new[] { typeof(NomeContratoOperacionalAlterado), typeof(MapaAplicacaoContratoOperacionalAlterado) }, ev.Select(x => x.GetType()));
                o = Um<ContratoOperacional>(s);
                Assert.Equal(("CO3", "m3"), (o.Nome.Valor, o.MapaAplicacao));
                s.Evento<ContratoOperacionalDescadastrado>(new DescadastrarContratoOperacional(1, 1));
                Assert.Empty(s.Armazem.Todos(typeof(ContratoOperacional)));
                s.Evento<ContratoOperacionalNaoEncontrado>(new AlterarMapaAplicacaoContratoOperacional(1, 1, "x"));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_receita_contrato_operacional()
        {
            using (var s = Base(3))
            {
                // Arguments are recipe 1, service order 1, operation 1, controller number 2,
                // dosage 1.5 and total 10; the assertion below reorders them to check each field
                // landed where expected.
                var c = s.Evento<ReceitaContratoOperacionalCadastrada>(new CadastrarReceitaContratoOperacional(1, 1, 1, 2, 1.5f, 10f));
                Assert.Equal((1, 1, 1, 1.5f, 10f, (short?)2), (c.IdentidadeReceita, c.IdentidadeOrdemServico, c.IdentidadeOperacao, c.DosagemHectare, c.TotalProduto, c.NumeroControlador));
                s.Evento<DosagemHectareReceitaContratoOperacionalAlterado>(new AlterarDosagemHectareReceitaContratoOperacional(1, 1, 1, 2.5f));
                s.Evento<TotalProdutoReceitaContratoOperacionalAlterado>(new AlterarTotalProdutoReceitaContratoOperacional(1, 1, 1, 11f));
                s.Evento<NumeroControladorReceitaContratoOperacionalAlterado>(new AlterarNumeroControladorReceitaContratoOperacional(1, 1, 1, 3));
                var r = Um<ReceitaContratoOperacional>(s);
                Assert.Equal((2.5f, 11f, (short)3), (r.Dosagem.Valor, r.TotalProduto.Valor, r.NumeroControlador.Valor));
                // Dosage 2.5 is unchanged, total 11 to 12 and controller 3 to null change, so two
                // events; a null controller leaves NumeroControlador itself null.
                var ev = s.Enviar(new AlterarReceitaContratoOperacional(1, 1, 1, 2.5f, 12f, null));
                Assert.Equal(new[] { typeof(TotalProdutoReceitaContratoOperacionalAlterado), typeof(NumeroControladorReceitaContratoOperacionalAlterado) }, ev.Select(x => x.GetType()));
                r = Um<ReceitaContratoOperacional>(s);
                Assert.Equal(12f, r.TotalProduto.Valor);
                Assert.Null(r.NumeroControlador);
                s.Evento<ReceitaContratoOperacionalDescadastrada>(new DescadastrarReceitaContratoOperacional(1, 1, 1));
                Assert.Empty(s.Armazem.Todos(typeof(ReceitaContratoOperacional)));
                s.Evento<ReceitaContratoOperacionalNaoEncontrada>(new AlterarDosagemHectareReceitaContratoOperacional(1, 1, 1, 1f));
            }
        }

        [Fact]
        public void Cadastros_recusam_nome_ou_identidade_repetidos_e_identidades_desconhecidas()
        {
            using (var s = Base(0))
            {
                // No strategic contract exists yet, so a tactical registration for ids 1 and 1 is
                // refused with the strategic not-found event carrying those ids.
                var ce = s.Evento<ContratoEstrategicoNaoEncontrado>(new CadastrarContratoTatico(1, 1, "CT", null, null, A));
                Assert.Equal((1, 1), (ce.IdentidadePlanejamento, ce.IdentidadeTipoAtividade));
                Assert.Equal("PlanejamentoNaoEncontrado{\"Identidade\":9}", J(s, new CadastrarContratoEstrategico(9, 1, "X", null, null, A)));
                Assert.Equal("TipoAtividadeNaoEncontrada{\"Identidade\":9}", J(s, new CadastrarContratoEstrategico(1, 9, "X", null, null, A)));
                s.Enviar(new CadastrarContratoEstrategico(1, 1, "CE", null, null, A));
                s.Enviar(new CadastrarTipoAtividade("T2"));
                // The name CE is already taken by contract (1,1), so registering it under a
                // different activity type is refused on the name.
                s.Evento<NomeContratoEstrategicoJaExiste>(new CadastrarContratoEstrategico(1, 2, "CE", null, null, A));
                // No name is passed, so the only repetition left is the identity pair (1,1).
                Assert.Equal("ContratoEstrategicoJaExiste{\"IdentidadePlanejamento\":1,\"IdentidadeTipoAtividade\":1}", J(s, new CadastrarContratoEstrategico(1, 1, null, null, null, A)));
                s.Enviar(new CadastrarContratoEstrategico(1, 2, "CE2", null, null, A));
                // A rename is refused as well when another contract already holds the name.
                Assert.Equal("CE", s.Evento<NomeContratoEstrategicoJaExiste>(new AlterarNomeContratoEstrategico(1, 2, "CE")).Nome);

                // The same parent check one level down: an operational contract needs the tactical
                // contract (1,1).
                var ct = s.Evento<ContratoTaticoNaoEncontrado>(new CadastrarContratoOperacional(1, 1, "CO", null, null, A, null));
                Assert.Equal((1, 1), (ct.IdentidadeMicroPlanejamento, ct.IdentidadeAtividade));
                Assert.Equal("MicroPlanejamentoNaoEncontrado{\"Identidade\":9}", J(s, new CadastrarContratoTatico(9, 1, "X", null, null, A)));
                Assert.Equal("AtividadeNaoEncontrada{\"Identidade\":9}", J(s, new CadastrarContratoTatico(1, 9, "X", null, null, A)));
                s.Enviar(new CadastrarContratoTatico(1, 1, "CT", null, null, A));
                s.Evento<NomeContratoTaticoJaExiste>(new CadastrarContratoTatico(1, 1, "CT", null, null, A));
                Assert.Equal("ContratoTaticoJaExiste{\"IdentidadeMicroPlanejamento\":1,\"IdentidadeAtividade\":1}", J(s, new CadastrarContratoTatico(1, 1, null, null, null, A)));

                Assert.Equal("OperacaoNaoEncontrada{\"Identidade\":9}", J(s, new CadastrarContratoOperacional(1, 9, "X", null, null, A, null)));
                Assert.Equal("OrdemServicoNaoEncontrada{\"Identidade\":9}", J(s, new CadastrarContratoOperacional(9, 1, "X", null, null, A, null)));
                s.Enviar(new CadastrarContratoOperacional(1, 1, "CO", null, null, A, null));
                s.Evento<NomeContratoOperacionalJaExiste>(new CadastrarContratoOperacional(1, 1, "CO", null, null, A, null));
                Assert.Equal("ContratoOperacionalJaExiste{\"IdentidadeOrdemServico\":1,\"IdentidadeOperacao\":1}", J(s, new CadastrarContratoOperacional(1, 1, null, null, null, A, null)));

                Assert.Equal("ReceitaNaoEncontrada{\"Identidade\":9}", J(s, new CadastrarReceitaContratoOperacional(9, 1, 1, null, null, null)));
                // Recipe 1 exists, but no operational contract has service order 9, so the parent
                // is not found.
                s.Evento<ContratoOperacionalNaoEncontrado>(new CadastrarReceitaContratoOperacional(1, 9, 1, null, null, null));
                // Only the accepted registrations remain: strategic (1,1) and (1,2), one tactical,
                // one operational and no recipe.
                Assert.Equal((2, 1, 1, 0), (s.Armazem.Todos(typeof(ContratoEstrategico)).Count, s.Armazem.Todos(typeof(ContratoTatico)).Count,
                    s.Armazem.Todos(typeof(ContratoOperacional)).Count, s.Armazem.Todos(typeof(ReceitaContratoOperacional)).Count));
            }
        }

        [Fact]
        public void Alterar_datas_salva_uma_data_sozinha_e_nada_quando_as_duas_sao_iguais()
        {
            using (var s = Base(3))
            {
                // One entry per contract level: a factory for the date command and a reader that
                // returns the stored start and end dates, both capturing the same Sistema.
                var casos = new (Func<DateTime?, DateTime?, Command> Cmd, Func<(DateTime?, DateTime?)> Datas)[]
                {
                    ((i, f) => new AlterarDatasContratoEstrategico(1, 1, i, f), () => { var c = Um<ContratoEstrategico>(s); return (c.DataInicio, c.DataFim); }),
                    ((i, f) => new AlterarDatasContratoTatico(1, 1, i, f), () => { var c = Um<ContratoTatico>(s); return (c.DataInicio, c.DataFim); }),
                    ((i, f) => new AlterarDatasContratoOperacional(1, 1, i, f), () => { var c = Um<ContratoOperacional>(s); return (c.DataInicio, c.DataFim); }),
                };
                foreach (var c in casos)
                {
                    // The prefix matches the date event of every level; Base left both dates
                    // empty, so this sets a start alone.
                    Assert.StartsWith("DatasContrato", J(s, c.Cmd(D(1), null)));
                    Assert.Equal((D(1), N), c.Datas());
                    Assert.StartsWith("DatasContrato", J(s, c.Cmd(D(1), D(5))));
                    Assert.Equal((D(1), D(5)), c.Datas());
                    // Counted before the repeat and the refusal, which both must add nothing to
                    // the sync output.
                    var saida = s.Armazem.SaidaSincronizacao.Count;
                    // Sending the dates already stored answers no event at all.
                    Assert.Empty(s.Enviar(c.Cmd(D(1), D(5))));
                    // An end before the start is refused, and the next assertions show the stored
                    // dates stay D(1) to D(5).
                    Assert.StartsWith("NaoPermitidaDataFimMenor", J(s, c.Cmd(D(6), D(5))));
                    Assert.Equal((D(1), D(5)), c.Datas());
                    Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                }
            }
        }

        [Fact]
        public void Sem_alteracao_nada_e_salvo_e_contrato_com_receita_nao_e_descadastrado()
        {
            using (var s = Base(3))
            {
                // Adds a recipe under operational contract (1,1), which later blocks that
                // contract's removal.
                s.Enviar(new CadastrarReceitaContratoOperacional(1, 1, 1, 2, 1f, 5f));
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // Each change command repeats exactly the values Base and the recipe registration
                // stored, so none answers an event or adds to the sync output.
                Assert.Empty(s.Enviar(new AlterarContratoEstrategico(1, 1, "CE", null, null, A)));
                Assert.Empty(s.Enviar(new AlterarContratoTatico(1, 1, "CT", null, null, A)));
                Assert.Empty(s.Enviar(new AlterarContratoOperacional(1, 1, "CO", null, null, A, "m")));
                Assert.Empty(s.Enviar(new AlterarReceitaContratoOperacional(1, 1, 1, 1f, 5f, 2)));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);

                // Refused while the recipe exists, and the following Um confirms the contract is
                // still stored.
                s.Evento<NaoPermitidoDescadastrarContratoOperacionalComSubordinados>(new DescadastrarContratoOperacional(1, 1));
                Um<ContratoOperacional>(s);
                // Removing the recipe first lets the operational contract be removed next.
                s.Evento<ReceitaContratoOperacionalDescadastrada>(new DescadastrarReceitaContratoOperacional(1, 1, 1));
                s.Evento<ContratoOperacionalDescadastrado>(new DescadastrarContratoOperacional(1, 1));
            }
        }

        [Fact]
        public void Contrato_com_subordinado_so_e_descadastrado_depois_dele()
        {
            using (var s = Base(3))
            {
                // Removal runs bottom-up: strategic and tactical are refused while a lower level
                // exists, and the strategic one is still refused after the operational removal,
                // because the tactical contract remains.
                s.Evento<NaoPermitidoDescadastrarContratoEstrategicoComSubordinados>(new DescadastrarContratoEstrategico(1, 1));
                s.Evento<NaoPermitidoDescadastrarContratoTaticoComSubordinados>(new DescadastrarContratoTatico(1, 1));
                s.Evento<ContratoOperacionalDescadastrado>(new DescadastrarContratoOperacional(1, 1));
                s.Evento<NaoPermitidoDescadastrarContratoEstrategicoComSubordinados>(new DescadastrarContratoEstrategico(1, 1));
                s.Evento<ContratoTaticoDescadastrado>(new DescadastrarContratoTatico(1, 1));
                s.Evento<ContratoEstrategicoDescadastrado>(new DescadastrarContratoEstrategico(1, 1));
                Assert.Empty(s.Armazem.Todos(typeof(ContratoEstrategico)));
            }
        }
    }
}
