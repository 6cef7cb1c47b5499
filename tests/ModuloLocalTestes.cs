/*
 * Exercises the farm (Fazenda), block (Bloco) and field (Talhao) commands against an in-memory
 * Sistema. The store is seeded with one company, farm, block and field under identity -1, plus
 * person 1. Each test sends commands and checks which event types come back, then reads the
 * aggregates back from the store to confirm their state. Links to a responsible person are checked
 * by counting references to person 1, and the sync output count shows that no-op or rejected
 * commands write nothing. Parents must exist before their children are registered, and children
 * must be removed before their parents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using NivelAcesso = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados.NivelAcesso;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application.Messaging;
using Xunit;

namespace Tests
{
    public class ModuloLocalTestes
    {
        /// <summary>
        /// Three-point outline used as a contour, one inner array per point. Event contours are
        /// compared with it by value, not by reference.
        /// </summary>
        static readonly double[][] Q = { new[] { 0d, 0 }, new[] { 0d, 1 }, new[] { 1d, 1 } };

        /// <summary>
        /// Builds fresh arrays on every call, so the contour sent in a command never shares arrays
        /// with the one in the expected Geometria. The equality checks against new Geometria(R())
        /// can only pass if Geometria compares by value.
        /// </summary>
        static double[][] R() => new[] { new[] { 5d, 5 }, new[] { 6d, 6 }, new[] { 7d, 5 } };

        /// <summary>
        /// Loads every stored aggregate of type T and returns the one whose identity, read through
        /// id, equals v. Single throws when there are zero or several matches, which fails the
        /// test.
        /// </summary>
        static T Um<T>(Sistema s, Func<T, int> id, int v) => s.Armazem.Todos(typeof(T)).Cast<T>().Single(x => id(x) == v);

        /// <summary>
        /// Compares the exact sequence of event types, order included, so compound Alterar commands
        /// must emit their events in the listed order.
        /// </summary>
        static void Tipos(List<EventMessage> l, params Type[] t) => Assert.Equal(t, l.Select(e => e.GetType()));

        /// <summary>A store with the seed (company, farm, block and field -1) and one person, 1.</summary>
        static Sistema Semeado()
        {
            var s = new Sistema(inicializar: false);
            s.Enviar(new InicializarDados(true));
            s.Enviar(new CadastrarCargo("Gerente"));
            s.Evento<PessoaCadastrada>(new CadastrarPessoa("Ana", -1, 1, NivelAcesso.Gestor, "ana", "x1"));
            return s;
        }

        /// <summary>
        /// Number of references held to person 1. The tests expect 1 after a responsible is added
        /// and 0 after it is removed.
        /// </summary>
        static long Refs(Sistema s) => s.Armazem.ContarReferencias(new IdentidadePessoa(1));

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_fazenda()
        {
            using (var s = Semeado())
            {
                // This second company gets identity 1 and is the target of
                // ReassociarEmpresaFazenda(5, 1) below, since the seeded company is -1.
                s.Enviar(new CadastrarEmpresa("Outra", "Brasil", "MG", "Uberaba"));
                // The first farm registered without an explicit identity gets 1, even though the
                // seeded farm already holds -1.
                var c = s.Evento<FazendaCadastrada>(new CadastrarFazenda("Boa Vista", -1, 120.5f, Q));
                Assert.Equal((1, "Boa Vista", -1, 120.5f), (c.Identidade, c.Nome, c.Empresa, c.Area));
                Assert.Equal(Q, c.Contorno);
                // An explicit identity (5) can sit alongside automatically assigned ones.
                s.Evento<FazendaCadastrada>(new CadastrarFazendaComIdentidade(5, "Santa Rita", -1));
                s.Evento<NomeFazendaAlterado>(new AlterarNomeFazenda(5, "Sao Jose"));
                s.Evento<AreaFazendaAlterada>(new AlterarAreaFazenda(5, 50));
                s.Evento<ContornoFazendaAlterado>(new AlterarContornoFazenda(5, R()));
                s.Evento<EmpresaFazendaReassociada>(new ReassociarEmpresaFazenda(5, 1));
                s.Evento<ResponsavelFazendaAdicionado>(new AdicionarResponsavelFazenda(5, 1));
                Assert.Equal(1, Refs(s));
                var f = Um<Fazenda>(s, x => x.Identidade.Valor, 5);
                Assert.Equal(("Sao Jose", 1, 50f, new Geometria(R())), (f.Nome.Valor, f.Empresa.Valor, f.Area?.Value, f.Contorno));
                s.Evento<ResponsavelFazendaRemovido>(new RemoverResponsavelFazenda(5, 1));
                Assert.Equal(0, Refs(s));
                // Each changed field yields its own event. The null contour counts as a change
                // because farm 1 had Q, and it clears the contour, as the next assertion shows.
                Tipos(s.Enviar(new AlterarFazenda(1, "Boa Vista II", 121, null, 1)),
                    typeof(NomeFazendaAlterado), typeof(AreaFazendaAlterada), typeof(ContornoFazendaAlterado), typeof(EmpresaFazendaReassociada));
                f = Um<Fazenda>(s, x => x.Identidade.Valor, 1);
                Assert.Equal(("Boa Vista II", 1, 121f, null), (f.Nome.Valor, f.Empresa.Valor, f.Area?.Value, f.Contorno));
                s.Evento<FazendaDescadastrada>(new DescadastrarFazenda(5));
                // Once farm 5 is removed, any command aimed at it is answered with
                // FazendaNaoEncontrada.
                s.Evento<FazendaNaoEncontrada>(new AlterarNomeFazenda(5, "X"));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_bloco()
        {
            using (var s = Semeado())
            {
                // Arguments are farm, name, area and contour. Like the farm above, the first
                // unnumbered block gets identity 1.
                var c = s.Evento<BlocoCadastrado>(new CadastrarBloco(-1, "B1", 10, Q));
                Assert.Equal((-1, 1, "B1", 10f), (c.IdentidadeFazenda, c.Identidade, c.Nome, c.Area));
                Assert.Equal(Q, c.Contorno);
                s.Evento<BlocoCadastrado>(new CadastrarBlocoComIdentidade(5, -1, "B5"));
                s.Evento<NomeBlocoAlterado>(new AlterarNomeBloco(5, "B6"));
                s.Evento<AreaBlocoAlterada>(new AlterarAreaBloco(5, 5));
                s.Evento<ContornoBlocoAlterado>(new AlterarContornoBloco(5, R()));
                s.Evento<ResponsavelBlocoAdicionado>(new AdicionarResponsavelBloco(5, 1));
                Assert.Equal(1, Refs(s));
                var b = Um<Bloco>(s, x => x.Identidade.Valor, 5);
                Assert.Equal(("B6", -1, 5f, new Geometria(R())), (b.Nome.Valor, b.Fazenda.Valor, b.Area?.Value, b.Contorno));
                s.Evento<ResponsavelBlocoRemovido>(new RemoverResponsavelBloco(5, 1));
                Assert.Equal(0, Refs(s));
                // A null area clears the stored area of 10 and still emits AreaBlocoAlterada. The
                // name and contour changes add one event each.
                Tipos(s.Enviar(new AlterarBloco(1, "B2", null, R())), typeof(NomeBlocoAlterado), typeof(AreaBlocoAlterada), typeof(ContornoBlocoAlterado));
                b = Um<Bloco>(s, x => x.Identidade.Valor, 1);
                Assert.Equal(("B2", null, new Geometria(R())), (b.Nome.Valor, b.Area?.Value, b.Contorno));
                s.Evento<BlocoDescadastrado>(new DescadastrarBloco(5));
                s.Evento<BlocoNaoEncontrado>(new AlterarAreaBloco(5, 1));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_talhao()
        {
            using (var s = Semeado())
            {
                var c = s.Evento<TalhaoCadastrado>(new CadastrarTalhao(-1, "T1", 3.5f, Q));
                Assert.Equal((-1, 1, "T1", 3.5f), (c.IdentidadeBloco, c.Identidade, c.Nome, c.Area));
                Assert.Equal(Q, c.Contorno);
                // A field registered with an identity but without an area reports a null area in
                // its event.
                Assert.Null(s.Evento<TalhaoCadastrado>(new CadastrarTalhaoComIdentidade(5, -1, "T5")).Area);
                s.Evento<NomeTalhaoAlterado>(new AlterarNomeTalhao(5, "T6"));
                s.Evento<AreaTalhaoAlterada>(new AlterarAreaTalhao(5, 2));
                s.Evento<ContornoTalhaoAlterado>(new AlterarContornoTalhao(5, R()));
                s.Evento<ResponsavelTalhaoAdicionado>(new AdicionarResponsavelTalhao(5, 1));
                Assert.Equal(1, Refs(s));
                var t = Um<Talhao>(s, x => x.Identidade.Valor, 5);
                Assert.Equal(("T6", -1, 2f, new Geometria(R())), (t.Nome.Valor, t.Bloco.Valor, t.Area?.Value, t.Contorno));
                s.Evento<ResponsavelTalhaoRemovido>(new RemoverResponsavelTalhao(5, 1));
                Assert.Equal(0, Refs(s));
                // Name and area change, and the null contour clears Q, so all three events are
                // expected in this order.
                Tipos(s.Enviar(new AlterarTalhao(1, "T2", 4, null)), typeof(NomeTalhaoAlterado), typeof(AreaTalhaoAlterada), typeof(ContornoTalhaoAlterado));
                t = Um<Talhao>(s, x => x.Identidade.Valor, 1);
                Assert.Equal(("T2", 4f, null), (t.Nome.Valor, t.Area?.Value, t.Contorno));
                s.Evento<TalhaoDescadastrado>(new DescadastrarTalhao(5));
                s.Evento<TalhaoNaoEncontrado>(new AlterarNomeTalhao(5, "X"));
            }
        }

        [Fact]
        public void Cadastro_de_local_rejeita_nome_ou_identidade_repetidos_e_pai_desconhecido()
        {
            using (var s = Semeado())
            {
                // Rejected with NomeFazendaJaExiste, so the seeded farm already holds this name.
                // The sibling commands for blocks and fields below show the same rule.
                s.Evento<NomeFazendaJaExiste>(new CadastrarFazenda("Genérico", -1, null, null));
                s.Evento<FazendaJaExiste>(new CadastrarFazendaComIdentidade(-1, "F", -1));
                // The unknown parent is reported with the identity that was asked for (7). The
                // block and field cases follow the same pattern.
                Assert.Equal(7, s.Evento<EmpresaNaoEncontrada>(new CadastrarFazenda("F", 7, null, null)).Identidade);
                s.Evento<NomeBlocoJaExiste>(new CadastrarBloco(-1, "Genérico", null, null));
                s.Evento<BlocoJaExiste>(new CadastrarBlocoComIdentidade(-1, -1, "B"));
                Assert.Equal(7, s.Evento<FazendaNaoEncontrada>(new CadastrarBloco(7, "B", null, null)).Identidade);
                s.Evento<NomeTalhaoJaExiste>(new CadastrarTalhao(-1, "Genérico", null, null));
                s.Evento<TalhaoJaExiste>(new CadastrarTalhaoComIdentidade(-1, -1, "T"));
                Assert.Equal(7, s.Evento<BlocoNaoEncontrado>(new CadastrarTalhao(7, "T", null, null)).Identidade);
                // None of the rejected commands stored anything, so only the seeded rows remain.
                Assert.Single(s.Armazem.Todos(typeof(Fazenda)));
                Assert.Single(s.Armazem.Todos(typeof(Bloco)));
                Assert.Single(s.Armazem.Todos(typeof(Talhao)));
            }
        }

        [Fact]
        public void Fazenda_e_bloco_nao_saem_enquanto_tem_blocos_ou_talhoes()
        {
            using (var s = Semeado())
            {
                // Removal order is field, then block, then farm. The farm is still refused after
                // its field is gone, because the block remains.
                s.Evento<NaoPermitidoDescadastrarFazendaComSubordinados>(new DescadastrarFazenda(-1));
                s.Evento<NaoPermitidoDescadastrarBlocoComSubordinados>(new DescadastrarBloco(-1));
                s.Evento<TalhaoDescadastrado>(new DescadastrarTalhao(-1));
                s.Evento<NaoPermitidoDescadastrarFazendaComSubordinados>(new DescadastrarFazenda(-1));
                s.Evento<BlocoDescadastrado>(new DescadastrarBloco(-1));
                s.Evento<FazendaDescadastrada>(new DescadastrarFazenda(-1));
                // A second removal of the same identity is answered as not found rather than
                // removed again.
                s.Evento<FazendaNaoEncontrada>(new DescadastrarFazenda(-1));
                s.Evento<BlocoNaoEncontrado>(new DescadastrarBloco(-1));
                s.Evento<TalhaoNaoEncontrado>(new DescadastrarTalhao(-1));
            }
        }

        [Fact]
        public void Fazenda_sem_mudanca_nao_grava_e_desconhecidos_sao_respondidos()
        {
            using (var s = Semeado())
            {
                // Farm 1 gets name F, area 3, contour Q and person 1 as responsible. This is the
                // baseline against which every no-op below is measured.
                s.Enviar(new CadastrarFazenda("F", -1, 3, Q));
                s.Enviar(new AdicionarResponsavelFazenda(1, 1));
                // Snapshot of the sync output size. It is compared again after the no-op and
                // rejected commands to prove they wrote nothing.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Empty(s.Enviar(new AlterarNomeFazenda(1, "F")));
                Assert.Empty(s.Enviar(new AlterarAreaFazenda(1, 3)));
                // A deep copy of Q, so change detection has to compare the contour by value to see
                // that nothing changed.
                Assert.Empty(s.Enviar(new AlterarContornoFazenda(1, Q.Select(p => p.ToArray()).ToArray())));
                Assert.Empty(s.Enviar(new ReassociarEmpresaFazenda(1, -1)));
                // Adding a responsible that is already linked produces no event.
                Assert.Empty(s.Enviar(new AdicionarResponsavelFazenda(1, 1)));
                // Removing person 1 from the seeded farm, which never had it as responsible, also
                // produces no event.
                Assert.Empty(s.Enviar(new RemoverResponsavelFazenda(-1, 1)));
                Assert.Empty(s.Enviar(new AlterarFazenda(1, "F", 3, Q, -1)));
                s.Evento<NomeFazendaJaExiste>(new AlterarNomeFazenda(1, "Genérico"));
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new ReassociarEmpresaFazenda(1, 9)).Identidade);
                Assert.Equal(9, s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelFazenda(1, 9)).Identidade);
                Assert.Equal(9, s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelFazenda(1, 9)).Identidade);
                // Each farm command aimed at the unknown farm 9 is answered with
                // FazendaNaoEncontrada carrying 9.
                foreach (var c in new Command[] { new AlterarAreaFazenda(9, 1), new AlterarContornoFazenda(9, Q), new ReassociarEmpresaFazenda(9, -1), new AdicionarResponsavelFazenda(9, 1), new RemoverResponsavelFazenda(9, 1), new DescadastrarFazenda(9) })
                    Assert.Equal(9, s.Evento<FazendaNaoEncontrada>(c).Identidade);
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                var f = Um<Fazenda>(s, x => x.Identidade.Valor, 1);
                Assert.Equal(("F", -1, 3f, new Geometria(Q)), (f.Nome.Valor, f.Empresa.Valor, f.Area?.Value, f.Contorno));
                // AlterarFazenda handles each field on its own. The name is rejected, the area
                // moves from 3 to 4, the unchanged contour emits nothing, and company 9 is
                // rejected. Only the area is stored.
                Tipos(s.Enviar(new AlterarFazenda(1, "Genérico", 4, Q, 9)), typeof(NomeFazendaJaExiste), typeof(AreaFazendaAlterada), typeof(EmpresaNaoEncontrada));
                f = Um<Fazenda>(s, x => x.Identidade.Valor, 1);
                Assert.Equal(("F", 4f), (f.Nome.Valor, f.Area?.Value));
            }
        }
    }
}
