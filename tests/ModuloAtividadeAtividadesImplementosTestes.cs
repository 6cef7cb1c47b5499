using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Xunit;
using Aplic = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo.Aplicativo;
using Ativ = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade.Atividade;
using FrotaAtiv = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoFrotaAtividade.FrotaAtividade;
using Impl = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento.Implemento;
using ImplOp = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplementoOperacao.ImplementoOperacao;
using NivelAcesso = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados.NivelAcesso;

namespace Tests
{
    public class ModuloAtividadeAtividadesImplementosTestes
    {

        /// <summary>
        /// Single throws when no element or more than one element matches, so this helper both
        /// finds an aggregate and asserts that the predicate picks exactly one.
        /// </summary>
        static T Um<T>(Sistema s, System.Func<T, bool> f) => s.Todos<T>().Single(f);

        // Tipo de atividade 1, aplicativos 1 "A" e 2 "B", atividade 1 "Gradagem" (aplicativo 1).
        static Sistema ComAtividade()
        {
            // The order of these sends fixes the identities the tests hard-code, because each kind
            // of record numbers from 1. Reordering them would shift the literal ids used below.
            var s = new Sistema();
            s.Enviar(new CadastrarTipoAtividade("Preparo"));
            s.Enviar(new CadastrarAplicativo("A"));
            s.Enviar(new CadastrarAplicativo("B"));
            // Evento returns the AtividadeCadastrada, so this setup line also expects the
            // registration to have produced that event.
            s.Evento<AtividadeCadastrada>(new CadastrarAtividade(1, "Gradagem", 1));
            return s;
        }

        // Empresas 1 e 2, tipo de implemento 1, implemento 1 "Grade".
        static Sistema ComImplemento()
        {
            var s = new Sistema();
            s.Enviar(new CadastrarEmpresa("E1", "Brasil", "SP", "Campinas"));
            s.Enviar(new CadastrarEmpresa("E2", "Brasil", "SP", "Jundiai"));
            // The implement type and the implement are both named Grade. They are different kinds
            // of record, so the registration on the next line is not refused as a name clash.
            s.Enviar(new CadastrarTipoImplemento("Grade", null));
            // The arguments are implement type 1, company 1 and the name, then maker, width and
            // manoeuvre time, all three left null here.
            s.Evento<ImplementoCadastrado>(new CadastrarImplemento(1, 1, "Grade", null, null, null));
            return s;
        }

        /// <summary>
        /// The argument order is implement and operation, then RpmMinimoTranslado,
        /// RpmMaximoTranslado, VelocidadeMinimaTranslado and VelocidadeMaximaTranslado, then the
        /// four Trabalho values in the same order, and finally the recommendation, as the asserts
        /// below read them back.
        /// </summary>
        static CadastrarImplementoOperacao ImplOpCmd(int impl, int op) =>
            new CadastrarImplementoOperacao(impl, op, 1000, 1800, 8.5f, 20f, 1500, 2100, 4.5f, 7.25f, "lento");

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_aplicativo()
        {
            using (var s = new Sistema())
            {
                // The first application in an empty system gets identity 1.
                var a = s.Evento<AplicativoCadastrado>(new CadastrarAplicativo("Pulverizacao"));
                Assert.Equal((1, "Pulverizacao"), (a.Identidade, a.Nome));
                // CadastrarAplicativoComIdentidade takes the identity from the caller instead of
                // the next free number.
                Assert.Equal(10, s.Evento<AplicativoCadastrado>(new CadastrarAplicativoComIdentidade(10, "Plantio")).Identidade);
                var n = s.Evento<NomeAplicativoAlterado>(new AlterarNomeAplicativo(10, "Plantio direto"));
                Assert.Equal((10, "Plantio direto"), (n.Identidade, n.NovoNome));
                // The list is ordered by identity, so 1 comes before 10. The rename kept the
                // record at identity 10.
                Assert.Equal(new[] { "Pulverizacao", "Plantio direto" }, s.Todos<Aplic>().OrderBy(x => x.Identidade.Valor).Select(x => x.Nome.Valor));
                Assert.Equal(10, s.Evento<AplicativoDescadastrado>(new DescadastrarAplicativo(10)).Identidade);
                Assert.Equal(1, Assert.Single(s.Todos<Aplic>()).Identidade.Valor);
                // After removal, both a rename and a second removal of 10 give
                // AplicativoNaoEncontrado carrying the identity that was asked for.
                Assert.Equal(10, s.Evento<AplicativoNaoEncontrado>(new AlterarNomeAplicativo(10, "X")).Identidade);
                Assert.Equal(10, s.Evento<AplicativoNaoEncontrado>(new DescadastrarAplicativo(10)).Identidade);
            }
        }

        [Fact]
        public void Aplicativo_rejeita_repetidos_e_remocao_com_atividade()
        {
            using (var s = ComAtividade())
            {
                // Takes a snapshot of the outgoing sync list. Every command in this test is
                // refused or changes nothing, and the final assert checks that none of them queued
                // an entry.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Equal("B", s.Evento<NomeAplicativoJaExiste>(new CadastrarAplicativo("B")).Nome);
                // Here both identity 2 and name B are taken, and a name conflict is expected. The
                // next line, with a free name, gets the identity conflict.
                Assert.Equal("B", s.Evento<NomeAplicativoJaExiste>(new CadastrarAplicativoComIdentidade(2, "B")).Nome);
                Assert.Equal(2, s.Evento<AplicativoJaExiste>(new CadastrarAplicativoComIdentidade(2, "C")).Identidade);
                Assert.Equal("A", s.Evento<NomeAplicativoJaExiste>(new AlterarNomeAplicativo(2, "A")).Nome);
                // Renaming B to its own current name is a no-op: it gives no event at all, not a
                // conflict with itself.
                Assert.Empty(s.Enviar(new AlterarNomeAplicativo(2, "B")));
                // Application 1 is still used by activity Gradagem from ComAtividade, so its
                // removal is refused and both applications remain.
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarAplicativoComSubordinados>(new DescadastrarAplicativo(1)).Identidade);
                Assert.Equal(new[] { "A", "B" }, s.Todos<Aplic>().OrderBy(x => x.Identidade.Valor).Select(x => x.Nome.Valor));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
            }
        }

        [Fact]
        public void Cadastrar_alterar_responsaveis_e_descadastrar_atividade()
        {
            using (var s = ComAtividade())
            {
                s.Enviar(new CadastrarEmpresa("E", "Brasil", "SP", "Campinas"));
                s.Enviar(new CadastrarCargo("Gerente"));
                // Uses company 1 and role 1. Ana becomes person 1, the identity the responsible
                // calls below use.
                s.Enviar(new CadastrarPessoa("Ana", 1, 1, NivelAcesso.Operador, "ana", "x1234567"));
                // The arguments are identity 7, activity type 1, the name and application 2, and
                // the event fields are compared in that order.
                var c = s.Evento<AtividadeCadastrada>(new CadastrarAtividadeComIdentidade(7, 1, "Aracao", 2));
                Assert.Equal((1, 7, "Aracao", 2), (c.IdentidadeTipoAtividade, c.Identidade, c.Nome, c.Aplicativo));
                Assert.Equal("Aracao leve", s.Evento<NomeAtividadeAlterado>(new AlterarNomeAtividade(7, "Aracao leve")).NovoNome);
                Assert.Equal(1, s.Evento<AplicativoAtividadeAlterado>(new AlterarAplicativoAtividade(7, 1)).NovoAplicativo);
                Assert.Equal(1, s.Evento<ResponsavelAtividadeAdicionado>(new AdicionarResponsavelAtividade(7, 1)).IdentidadePessoa);
                var a = Um<Ativ>(s, x => x.Identidade.Valor == 7);
                // Checks the stored aggregate, not just the events: the rename, the switch to
                // application 1 and the single responsible were all kept.
                Assert.Equal(("Aracao leve", 1, 1), (a.Nome.Valor, a.Aplicativo.Valor, a.Responsaveis.Single().Valor));
                Assert.Equal(1, s.Evento<ResponsavelAtividadeRemovido>(new RemoverResponsavelAtividade(7, 1)).IdentidadePessoa);
                Assert.Empty(Um<Ativ>(s, x => x.Identidade.Valor == 7).Responsaveis);
                // After the removal, only Gradagem, identity 1, remains.
                Assert.Equal(7, s.Evento<AtividadeDescadastrada>(new DescadastrarAtividade(7)).Identidade);
                Assert.Equal(1, Assert.Single(s.Todos<Ativ>()).Identidade.Valor);
                Assert.Equal(7, s.Evento<AtividadeNaoEncontrada>(new AlterarNomeAtividade(7, "X")).Identidade);
            }
        }

        [Fact]
        public void Atividade_rejeita_repetidos_desconhecidos_e_sem_alteracao()
        {
            using (var s = ComAtividade())
            {
                // Subsolagem becomes activity 2, the target of the rename conflict further down.
                s.Enviar(new CadastrarAtividade(1, "Subsolagem", 2));
                Assert.Equal("Gradagem", s.Evento<NomeAtividadeJaExiste>(new CadastrarAtividade(1, "Gradagem", 1)).Nome);
                // An unknown activity type and an unknown application are each reported with the
                // identity that was missing.
                Assert.Equal(9, s.Evento<TipoAtividadeNaoEncontrada>(new CadastrarAtividade(9, "Nova", 1)).Identidade);
                Assert.Equal(9, s.Evento<AplicativoNaoEncontrado>(new CadastrarAtividade(1, "Nova", 9)).Identidade);
                Assert.Equal(1, s.Evento<AtividadeJaExiste>(new CadastrarAtividadeComIdentidade(1, 1, "Nova", 1)).Identidade);
                // None of the four refused registrations added an activity.
                Assert.Equal(2, s.Todos<Ativ>().Count);
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Equal("Subsolagem", s.Evento<NomeAtividadeJaExiste>(new AlterarNomeAtividade(1, "Subsolagem")).Nome);
                Assert.Equal(9, s.Evento<AplicativoNaoEncontrado>(new AlterarAplicativoAtividade(1, 9)).Identidade);
                Assert.Equal(9, s.Evento<AtividadeNaoEncontrada>(new AlterarAplicativoAtividade(9, 1)).Identidade);
                // No person has been registered yet, so person 5 is unknown for both the add and
                // the remove.
                Assert.Equal(5, s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelAtividade(1, 5)).Identidade);
                Assert.Equal(5, s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelAtividade(1, 5)).Identidade);
                Assert.Equal(9, s.Evento<AtividadeNaoEncontrada>(new AdicionarResponsavelAtividade(9, 1)).Identidade);
                // Setting the current name or the current application again gives an empty event
                // list.
                Assert.Empty(s.Enviar(new AlterarNomeAtividade(1, "Gradagem")));
                Assert.Empty(s.Enviar(new AlterarAplicativoAtividade(1, 1)));
                // The rejections and no-ops above left the sync list unchanged.
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                s.Enviar(new CadastrarEmpresa("E", "Brasil", "SP", "Campinas"));
                s.Enviar(new CadastrarCargo("Gerente"));
                s.Enviar(new CadastrarPessoa("Ana", 1, 1, NivelAcesso.Operador, "ana", "x1234567"));
                // Recounted after the three setup sends, so that only the responsible changes
                // below are measured.
                saida = s.Armazem.SaidaSincronizacao.Count;
                // Removing a person who is not a responsible gives no event.
                Assert.Empty(s.Enviar(new RemoverResponsavelAtividade(1, 1)));
                s.Enviar(new AdicionarResponsavelAtividade(1, 1));
                // The same responsible is added twice. The second add gives no event, and the list
                // keeps one entry.
                Assert.Empty(s.Enviar(new AdicionarResponsavelAtividade(1, 1)));
                // Exactly one sync entry was added, from the first add. The empty remove and the
                // repeated add queued nothing.
                Assert.Equal(saida + 1, s.Armazem.SaidaSincronizacao.Count);
                var a = Um<Ativ>(s, x => x.Identidade.Valor == 1);
                Assert.Equal(("Gradagem", 1, 1), (a.Nome.Valor, a.Aplicativo.Valor, a.Responsaveis.Single().Valor));
            }
        }

        [Fact]
        public void AlterarAtividade_responde_cada_parte()
        {
            using (var s = ComAtividade())
            {
                s.Enviar(new CadastrarAtividade(1, "Subsolagem", 2));
                // Name Subsolagem belongs to activity 2, while application 2 is valid. The name
                // part is refused as e[0], and the application part still applies as the only
                // other event.
                var e = s.Enviar(new AlterarAtividade(1, "Subsolagem", 2));
                Assert.Equal("Subsolagem", Assert.IsType<NomeAtividadeJaExiste>(e[0]).Nome);
                Assert.Equal(2, Assert.IsType<AplicativoAtividadeAlterado>(Assert.Single(e.Skip(1))).NovoAplicativo);
                // Now the name is free but application 9 is unknown. The rename is kept and the
                // application stays 2, as the stored aggregate confirms.
                e = s.Enviar(new AlterarAtividade(1, "Gradagem leve", 9));
                Assert.Equal("Gradagem leve", Assert.IsType<NomeAtividadeAlterado>(e[0]).NovoNome);
                Assert.Equal(9, Assert.IsType<AplicativoNaoEncontrado>(Assert.Single(e.Skip(1))).Identidade);
                var a = Um<Ativ>(s, x => x.Identidade.Valor == 1);
                Assert.Equal(("Gradagem leve", 2), (a.Nome.Valor, a.Aplicativo.Valor));
                // All parts already match, so nothing is answered.
                Assert.Empty(s.Enviar(new AlterarAtividade(1, "Gradagem leve", 2)));
                // An unknown activity gets one AtividadeNaoEncontrada per part, two here, for the
                // name and the application.
                Assert.Equal(2, s.Enviar(new AlterarAtividade(9, "X", 1)).OfType<AtividadeNaoEncontrada>().Count());
            }
        }

        [Fact]
        public void Cadastrar_e_descadastrar_frota_atividade_e_bloqueio_da_atividade()
        {
            using (var s = ComAtividade())
            {
                s.Enviar(new CadastrarFrota("Tratores"));
                s.Enviar(new CadastrarFrota("Colhedoras"));
                // The arguments are fleet, then activity. The two fleets registered above are 1
                // and 2.
                var c = s.Evento<FrotaAtividadeCadastrado>(new CadastrarFrotaAtividade(1, 1));
                Assert.Equal((1, 1), (c.Frota, c.Atividade));
                s.Evento<FrotaAtividadeCadastrado>(new CadastrarFrotaAtividade(2, 1));
                Assert.Equal(9, s.Evento<FrotaNaoEncontrada>(new CadastrarFrotaAtividade(9, 1)).Identidade);
                Assert.Equal(9, s.Evento<AtividadeNaoEncontrada>(new CadastrarFrotaAtividade(1, 9)).Identidade);
                Assert.Equal(new[] { 1, 2 }, s.Todos<FrotaAtiv>().Select(x => x.Identidade.Frota.Valor).OrderBy(x => x));
                // Activity 1 still has fleet links, so it cannot be removed.
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarAtividadeComSubordinados>(new DescadastrarAtividade(1)).Identidade);
                var d = s.Evento<FrotaAtividadeDescadastrado>(new DescadastrarFrotaAtividade(1, 1));
                Assert.Equal((1, 1), (d.Frota, d.Atividade));
                // The last sync entry must be the removal command itself, with the same pair. If
                // it is of another type, the default tuple (0, 0) makes the assert fail.
                Assert.Equal((1, 1), s.Armazem.SaidaSincronizacao.Last() is DescadastrarFrotaAtividade u ? (u.Frota, u.Atividade) : default);
                Assert.Equal(2, Assert.Single(s.Todos<FrotaAtiv>()).Identidade.Frota.Valor);
                var n = s.Evento<FrotaAtividadeNaoEncontrado>(new DescadastrarFrotaAtividade(1, 1));
                Assert.Equal((1, 1), (n.Frota, n.Atividade));
                // Removing the remaining link frees activity 1, so the next removal succeeds and a
                // repeat finds nothing.
                s.Enviar(new DescadastrarFrotaAtividade(2, 1));
                Assert.Equal(1, s.Evento<AtividadeDescadastrada>(new DescadastrarAtividade(1)).Identidade);
                Assert.Equal(1, s.Evento<AtividadeNaoEncontrada>(new DescadastrarAtividade(1)).Identidade);
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_implemento()
        {
            using (var s = ComImplemento())
            {
                // The arguments are identity 5, implement type 1, company 1, name, maker, width
                // and manoeuvre time, in the order the tuple below reads them back.
                var c = s.Evento<ImplementoCadastrado>(new CadastrarImplementoComIdentidade(5, 1, 1, "Grade 5", "Baldan", 3.5f, 12f));
                Assert.Equal((5, 1, "Grade 5", 1, "Baldan", 3.5f, 12f), (c.Identidade, c.TipoImplemento, c.Nome, c.Empresa, c.Fabricante, c.Largura, c.TempoManobra));
                Assert.Equal("Grade aradora", s.Evento<NomeImplementoAlterado>(new AlterarNomeImplemento(5, "Grade aradora")).NovoNome);
                Assert.Equal("Tatu", s.Evento<FabricanteImplementoAlterado>(new AlterarFabricanteImplemento(5, "Tatu")).Fabricante);
                Assert.Equal(4.25f, s.Evento<LarguraImplementoAlterada>(new AlterarLarguraImplemento(5, 4.25f)).Largura);
                Assert.Equal(30f, s.Evento<TempoManobraImplementoAlterado>(new AlterarTempoManobraImplemento(5, 30f)).TempoManobra);
                // Reassigns the implement to company 2, the second company from ComImplemento.
                Assert.Equal(2, s.Evento<EmpresaImplementoReassociada>(new ReassociarEmpresaImplemento(5, 2)).NovaEmpresa);
                var i = Um<Impl>(s, x => x.Identidade.Valor == 5);
                // Width and manoeuvre time are nullable wrappers, hence Value.Value to reach the
                // float.
                Assert.Equal(("Grade aradora", "Tatu", 4.25f, 30f, 2), (i.Nome.Valor, i.Fabricante.Valor, i.Largura.Value.Value, i.TempoManobra.Value.Value, i.Empresa.Valor));
                // Passing null clears an optional field, and the event reports null. The stored
                // implement then has all three fields null.
                Assert.Null(s.Evento<FabricanteImplementoAlterado>(new AlterarFabricanteImplemento(5, null)).Fabricante);
                Assert.Null(s.Evento<LarguraImplementoAlterada>(new AlterarLarguraImplemento(5, null)).Largura);
                Assert.Null(s.Evento<TempoManobraImplementoAlterado>(new AlterarTempoManobraImplemento(5, null)).TempoManobra);
                i = Um<Impl>(s, x => x.Identidade.Valor == 5);
                Assert.True(i.Fabricante == null && i.Largura == null && i.TempoManobra == null);
                Assert.Equal(5, s.Evento<ImplementoDescadastrado>(new DescadastrarImplemento(5)).Identidade);
                Assert.Equal(1, Assert.Single(s.Todos<Impl>()).Identidade.Valor);
                Assert.Equal(5, s.Evento<ImplementoNaoEncontrado>(new AlterarNomeImplemento(5, "X")).Identidade);
            }
        }

        [Fact]
        public void Implemento_rejeita_repetidos_desconhecidos_e_sem_alteracao()
        {
            using (var s = ComImplemento())
            {
                // Arado becomes implement 2 with maker Jan, width 2 and manoeuvre time 10, the
                // same values the no-op asserts below send again.
                s.Enviar(new CadastrarImplemento(1, 1, "Arado", "Jan", 2f, 10f));
                Assert.Equal("Arado", s.Evento<NomeImplementoJaExiste>(new CadastrarImplemento(1, 1, "Arado", null, null, null)).Nome);
                Assert.Equal(9, s.Evento<TipoImplementoNaoEncontrado>(new CadastrarImplemento(9, 1, "Novo", null, null, null)).Identidade);
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new CadastrarImplemento(1, 9, "Novo", null, null, null)).Identidade);
                Assert.Equal(1, s.Evento<ImplementoJaExiste>(new CadastrarImplementoComIdentidade(1, 1, 1, "Novo", null, null, null)).Identidade);
                Assert.Equal(2, s.Todos<Impl>().Count);
                // From here on only rejections and no-ops are sent, so the sync list must not
                // grow.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Equal("Grade", s.Evento<NomeImplementoJaExiste>(new AlterarNomeImplemento(2, "Grade")).Nome);
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new ReassociarEmpresaImplemento(2, 9)).Identidade);
                Assert.Equal(9, s.Evento<ImplementoNaoEncontrado>(new AlterarFabricanteImplemento(9, "X")).Identidade);
                Assert.Equal(9, s.Evento<ImplementoNaoEncontrado>(new AlterarLarguraImplemento(9, 1f)).Identidade);
                Assert.Equal(9, s.Evento<ImplementoNaoEncontrado>(new AlterarTempoManobraImplemento(9, 1f)).Identidade);
                Assert.Equal(9, s.Evento<ImplementoNaoEncontrado>(new ReassociarEmpresaImplemento(9, 1)).Identidade);
                // Every single-field change, and the removal, of unknown implement 9 reports
                // ImplementoNaoEncontrado with 9.
                Assert.Equal(9, s.Evento<ImplementoNaoEncontrado>(new DescadastrarImplemento(9)).Identidade);
                Assert.Empty(s.Enviar(new AlterarNomeImplemento(2, "Arado")));
                Assert.Empty(s.Enviar(new AlterarFabricanteImplemento(2, "Jan")));
                Assert.Empty(s.Enviar(new AlterarLarguraImplemento(2, 2f)));
                Assert.Empty(s.Enviar(new AlterarTempoManobraImplemento(2, 10f)));
                Assert.Empty(s.Enviar(new ReassociarEmpresaImplemento(2, 1)));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                var i = Um<Impl>(s, x => x.Identidade.Valor == 2);
                // Nothing above changed implement 2.
                Assert.Equal(("Arado", "Jan", 2f, 10f, 1), (i.Nome.Valor, i.Fabricante.Valor, i.Largura.Value.Value, i.TempoManobra.Value.Value, i.Empresa.Valor));
            }
        }

        [Fact]
        public void AlterarImplemento_responde_cada_parte()
        {
            using (var s = ComImplemento())
            {
                s.Enviar(new CadastrarImplemento(1, 1, "Arado", "Jan", 2f, 10f));
                // Width 2 already matches, so it gives no event. The four answers come in the
                // order name, maker, manoeuvre time, company. The refused name and company do not
                // stop the other two parts from applying.
                var e = s.Enviar(new AlterarImplemento(2, "Grade", "Kuhn", 2f, 11f, 9));
                Assert.Equal(4, e.Count);
                Assert.Equal("Grade", Assert.IsType<NomeImplementoJaExiste>(e[0]).Nome);
                Assert.Equal("Kuhn", Assert.IsType<FabricanteImplementoAlterado>(e[1]).Fabricante);
                Assert.Equal(11f, Assert.IsType<TempoManobraImplementoAlterado>(e[2]).TempoManobra);
                Assert.Equal(9, Assert.IsType<EmpresaNaoEncontrada>(e[3]).Identidade);
                // Maker Kuhn and manoeuvre time 11 were applied by the call above, so this time
                // only name, width and company change.
                e = s.Enviar(new AlterarImplemento(2, "Arado 2", "Kuhn", 3f, 11f, 2));
                Assert.Equal(new[] { typeof(NomeImplementoAlterado), typeof(LarguraImplementoAlterada), typeof(EmpresaImplementoReassociada) }, e.Select(x => x.GetType()));
                var i = Um<Impl>(s, x => x.Identidade.Valor == 2);
                Assert.Equal(("Arado 2", "Kuhn", 3f, 11f, 2), (i.Nome.Valor, i.Fabricante.Valor, i.Largura.Value.Value, i.TempoManobra.Value.Value, i.Empresa.Valor));
                Assert.Empty(s.Enviar(new AlterarImplemento(2, "Arado 2", "Kuhn", 3f, 11f, 2)));
                // An unknown implement gets one ImplementoNaoEncontrado per part, five in all.
                Assert.Equal(5, s.Enviar(new AlterarImplemento(9, "X", "Y", 1f, 1f, 1)).OfType<ImplementoNaoEncontrado>().Count());
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_implemento_operacao_devolve_velocidades()
        {
            using (var s = ComImplemento())
            {
                s.Enviar(new CadastrarTipoAtividade("Preparo"));
                s.Enviar(new CadastrarAplicativo("A"));
                s.Enviar(new CadastrarAtividade(1, "Gradagem", 1));
                // Registers an operation on activity 1. It gets identity 1, the operation that
                // ImplOpCmd(1, 1) links to.
                s.Evento<OperacaoCadastrada>(new CadastrarOperacao(1, "Gradear", "r", "p"));
                var c = s.Evento<ImplementoOperacaoCadastrado>(ImplOpCmd(1, 1));
                // The rpm values are compared as floats, hence the f suffixes in the expected
                // tuple.
                Assert.Equal((1, 1, 1000f, 1800f, 1500f, 2100f), (c.Implemento, c.Operacao, c.RpmMinimoTranslado, c.RpmMaximoTranslado, c.RpmMinimoTrabalho, c.RpmMaximoTrabalho));
                Assert.Equal(new float?[] { 8.5f, 20, 4.5f, 7.25f }, new[] { c.VelocidadeMinimaTranslado, c.VelocidadeMaximaTranslado, c.VelocidadeMinimaTrabalho, c.VelocidadeMaximaTrabalho });
                // Implement 1 is linked to operation 1, so it cannot be removed while the link
                // exists.
                Assert.Equal(1, s.Evento<NaoPermitidoDescadastrarImplementoComSubordinados>(new DescadastrarImplemento(1)).Identidade);
                // The alteration replaces all eight characteristics at once, and nulls clear
                // values: RpmMaximoTranslado goes from 1800 to null and VelocidadeMaximaTrabalho
                // goes from 7.25 to null.
                var a = s.Evento<CaracteristicasImplementoOperacaoAlteradas>(new AlterarCaracteristicasImplementoOperacao(1, 1, 900, null, 10f, null, null, 2000, 3.5f, null));
                Assert.Equal(new float?[] { 10, null, 3.5f, null }, new[] { a.VelocidadeMinimaTranslado, a.VelocidadeMaximaTranslado, a.VelocidadeMinimaTrabalho, a.VelocidadeMaximaTrabalho });
                Assert.Equal("cuidado", s.Evento<RecomendacaoImplementoAlterada>(new AlterarRecomendacaoImplemento(1, 1, "cuidado")).RecomendacaoImplemento);
                var io = Assert.Single(s.Todos<ImplOp>());
                Assert.Equal((900f, 10f, "cuidado"), (io.RpmMinimoTranslado, io.VelocidadeMinimaTranslado.Value.Value, io.RecomendacaoImplemento));
                var d = s.Evento<ImplementoOperacaoDescadastrado>(new DescadastrarImplementoOperacao(1, 1));
                // The removal event carries the values after the alteration and the new
                // recommendation, not the values from ImplOpCmd.
                Assert.Equal((1, 1, 900f, null, null, 2000f, "cuidado"), (d.Implemento, d.Operacao, d.RpmMinimoTranslado, d.RpmMaximoTranslado, d.RpmMinimoTrabalho, d.RpmMaximoTrabalho, d.RecomendacaoImplemento));
                Assert.Equal(new float?[] { 10, null, 3.5f, null }, new[] { d.VelocidadeMinimaTranslado, d.VelocidadeMaximaTranslado, d.VelocidadeMinimaTrabalho, d.VelocidadeMaximaTrabalho });
                Assert.Empty(s.Todos<ImplOp>());
                var n = s.Evento<ImplementoOperacaoNaoEncontrado>(new DescadastrarImplementoOperacao(1, 1));
                Assert.Equal((1, 1), (n.Implemento, n.Operacao));
                // With the link gone, the implement can be removed.
                Assert.Equal(1, s.Evento<ImplementoDescadastrado>(new DescadastrarImplemento(1)).Identidade);
            }
        }

        [Fact]
        public void ImplementoOperacao_rejeita_desconhecidos_e_sem_alteracao()
        {
            using (var s = ComImplemento())
            {
                s.Enviar(new CadastrarTipoAtividade("Preparo"));
                s.Enviar(new CadastrarAplicativo("A"));
                s.Enviar(new CadastrarAtividade(1, "Gradagem", 1));
                s.Enviar(new CadastrarOperacao(1, "Gradear", "r", "p"));
                // An unknown operation or implement is reported with the missing identity, and no
                // link is created.
                Assert.Equal(9, s.Evento<OperacaoNaoEncontrada>(ImplOpCmd(1, 9)).Identidade);
                Assert.Equal(9, s.Evento<ImplementoNaoEncontrado>(ImplOpCmd(9, 1)).Identidade);
                Assert.Empty(s.Todos<ImplOp>());
                s.Enviar(ImplOpCmd(1, 1));
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // These are the same eight values and the same recommendation as ImplOpCmd, so
                // both changes answer nothing and queue nothing.
                Assert.Empty(s.Enviar(new AlterarCaracteristicasImplementoOperacao(1, 1, 1000, 1800, 8.5f, 20f, 1500, 2100, 4.5f, 7.25f)));
                Assert.Empty(s.Enviar(new AlterarRecomendacaoImplemento(1, 1, "lento")));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // The not-found event for a link carries both halves of its key, (9, 1) here and
                // (1, 9) below.
                var n = s.Evento<ImplementoOperacaoNaoEncontrado>(new AlterarCaracteristicasImplementoOperacao(9, 1, null, null, null, null, null, null, null, null));
                Assert.Equal((9, 1), (n.Implemento, n.Operacao));
                n = s.Evento<ImplementoOperacaoNaoEncontrado>(new AlterarRecomendacaoImplemento(1, 9, "x"));
                Assert.Equal((1, 9), (n.Implemento, n.Operacao));
                Assert.Equal("lento", Assert.Single(s.Todos<ImplOp>()).RecomendacaoImplemento);
            }
        }

        [Fact]
        public void ImplementoOperacao_repetido_lanca_e_mantem_o_primeiro()
        {
            using (var s = ComImplemento())
            {
                s.Enviar(new CadastrarTipoAtividade("Preparo"));
                s.Enviar(new CadastrarAplicativo("A"));
                s.Enviar(new CadastrarAtividade(1, "Gradagem", 1));
                s.Enviar(new CadastrarOperacao(1, "Gradear", "r", "p"));
                s.Evento<ImplementoOperacaoCadastrado>(ImplOpCmd(1, 1));
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // A second registration of the same pair throws InvalidOperationException instead
                // of answering with an event.
                Assert.Throws<InvalidOperationException>(() => s.Enviar(new CadastrarImplementoOperacao(1, 1, 1, 2, 3, 4, 5, 6, 7, 8, "outro")));
                var io = Assert.Single(s.Todos<ImplOp>());
                // The first record's values survive, and nothing was queued.
                Assert.Equal((1000f, 8.5f, "lento"), (io.RpmMinimoTranslado, io.VelocidadeMinimaTranslado.Value.Value, io.RecomendacaoImplemento));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
            }
        }
    }
}
