/*
 * Exercises mission (Missao) and mission recipe (ReceitaMissao) commands on top of the contract
 * fixture Base(3), using the helpers D, J and Um imported statically from ModuloContratoTestes. A
 * mission is addressed by service order, operation and field. A recipe command puts the recipe
 * identity in front of those three. The tests cover single-field changes and compound Alterar
 * commands that emit one event per changed field. They also cover rejection of duplicates and
 * unknown parents, the date rules, and the order removal requires: recipe, then mission, then
 * contract.
 */
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloMissao.Missoes.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao;
using Xunit;
using static Tests.ModuloContratoTestes;

namespace Tests
{
    public class ModuloMissaoTestes
    {
        /// <summary>
        /// Short names for the open and closed statuses, used both as command arguments and as
        /// expected values.
        /// </summary>
        const StatusMissao A = StatusMissao.Aberta, F = StatusMissao.Fechada;

        // Base(3) of ModuloContratoTestes and the mission (1, 1, field -1) named "M", from month 1 to 3.
        static Sistema ComMissao()
        {
            var s = Base(3);
            // Arguments are service order 1, operation 1, the seeded field -1, name, start date,
            // end date, status and no application map.
            s.Evento<MissaoCadastrada>(new CadastrarMissao(1, 1, -1, "M", D(1), D(3), A, null));
            return s;
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_missao()
        {
            using (var s = Base(3))
            {
                // Created closed and with a map, so every field echoed in the event can be
                // checked.
                var c = s.Evento<MissaoCadastrada>(new CadastrarMissao(1, 1, -1, "M", D(1), D(3), F, "mm"));
                Assert.Equal((1, 1, -1, "M", D(1), D(3), F, "mm"), (c.IdentidadeOrdemServico, c.IdentidadeOperacao, c.IdentidadeTalhao, c.Nome, c.DataInicio, c.DataFim, c.Status, c.MapaAplicacao));
                s.Evento<NomeMissaoAlterado>(new AlterarNomeMissao(1, 1, -1, "M2"));
                s.Evento<DatasMissaoAlteradas>(new AlterarDatasMissao(1, 1, -1, D(2), D(4)));
                s.Evento<StatusMissaoAlterado>(new AlterarStatusMissao(1, 1, -1, A));
                s.Evento<MapaAplicacaoMissaoAlterado>(new AlterarMapaAplicacaoMissao(1, 1, -1, null));
                var m = Um<Missao>(s);
                Assert.Equal(("M2", D(2), D(4), true, null), (m.Nome.Valor, m.DataInicio, m.DataFim, m.EstaAberta, m.MapaAplicacao));
                // The null name clears the name and the unchanged dates emit nothing. Status and
                // map change, so exactly three events come back, in this order.
                var ev = s.Enviar(new AlterarMissao(1, 1, -1, null, D(2), D(4), F, "m3"));
                Assert.Equal(new[] { typeof(NomeMissaoAlterado), typeof(StatusMissaoAlterado), typeof(MapaAplicacaoMissaoAlterado) }, ev.Select(x => x.GetType()));
                m = Um<Missao>(s);
                Assert.Equal((null, false, "m3"), (m.Nome, m.EstaAberta, m.MapaAplicacao));
                s.Evento<MissaoDescadastrada>(new DescadastrarMissao(1, 1, -1));
                Assert.Empty(s.Armazem.Todos(typeof(Missao)));
                s.Evento<MissaoNaoEncontrada>(new AlterarStatusMissao(1, 1, -1, A));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_receita_missao()
        {
            using (var s = ComMissao())
            {
                // Arguments are recipe 1, service order 1, operation 1, field -1, controller 2,
                // dosage 1.5 and total 10.
                var c = s.Evento<ReceitaMissaoCadastrada>(new CadastrarReceitaMissao(1, 1, 1, -1, 2, 1.5f, 10f));
                Assert.Equal((1, -1, (short?)2, (float?)1.5f, (float?)10f), (c.IdentidadeReceita, c.IdentidadeTalhao, c.NumeroControlador, c.DosagemHectare, c.TotalProduto));
                s.Evento<DosagemHectareReceitaMissaoAlterado>(new AlterarDosagemHectareReceitaMissao(1, 1, 1, -1, 2.5f));
                s.Evento<TotalProdutoReceitaMissaoAlterado>(new AlterarTotalProdutoReceitaMissao(1, 1, 1, -1, 11f));
                s.Evento<NumeroControladorReceitaMissaoAlterado>(new AlterarNumeroControladorReceitaMissao(1, 1, 1, -1, 3));
                var r = Um<ReceitaMissao>(s);
                Assert.Equal((2.5f, 11f, (short)3), (r.Dosagem.Valor, r.TotalProduto.Valor, r.NumeroControlador.Valor));
                // The null dosage clears the dosage, the total stays at 11 and emits nothing, and
                // the controller moves to 4.
                var ev = s.Enviar(new AlterarReceitaMissao(1, 1, 1, -1, null, 11f, 4));
                Assert.Equal(new[] { typeof(DosagemHectareReceitaMissaoAlterado), typeof(NumeroControladorReceitaMissaoAlterado) }, ev.Select(x => x.GetType()));
                r = Um<ReceitaMissao>(s);
                Assert.Null(r.Dosagem);
                Assert.Equal((short)4, r.NumeroControlador.Valor);
                s.Evento<ReceitaMissaoDescadastrada>(new DescadastrarReceitaMissao(1, 1, 1, -1));
                Assert.Empty(s.Armazem.Todos(typeof(ReceitaMissao)));
                s.Evento<ReceitaMissaoNaoEncontrada>(new AlterarTotalProdutoReceitaMissao(1, 1, 1, -1, 1f));
            }
        }

        [Fact]
        public void Cadastros_recusam_missao_repetida_nome_repetido_e_identidades_desconhecidas()
        {
            using (var s = ComMissao())
            {
                // Repeating the key (1, 1, -1) under a new name gives MissaoJaExiste. When the
                // name is repeated too, as in the next line, NomeMissaoJaExiste is the answer
                // instead.
                s.Evento<MissaoJaExiste>(new CadastrarMissao(1, 1, -1, "M2", null, null, A, null));
                s.Evento<NomeMissaoJaExiste>(new CadastrarMissao(1, 1, -1, "M", null, null, A, null));
                // J's result is the event type name followed by its JSON. Here it reports the
                // unknown field 9.
                Assert.Equal("TalhaoNaoEncontrado{\"Identidade\":9}", J(s, new CadastrarMissao(1, 1, 9, "M2", null, null, A, null)));
                var co = s.Evento<ContratoOperacionalNaoEncontrado>(new CadastrarMissao(2, 1, -1, "M2", null, null, A, null));
                Assert.Equal((2, 1), (co.IdentidadeOrdemServico, co.IdentidadeOperacao));
                // Adds a second field under the seeded block. Its identity is read by reflection,
                // since the event comes back only as a base message.
                var t = s.Enviar(new CadastrarTalhao(-1, "T2", null, null)).Single();
                var talhao = (int)t.GetType().GetProperty("Identidade").GetValue(t);
                s.Evento<MissaoCadastrada>(new CadastrarMissao(1, 1, talhao, "M2", null, null, A, null));
                // Names must be unique across missions on different fields, so renaming the second
                // mission to M is refused and its name stays M2.
                Assert.Equal("M", s.Evento<NomeMissaoJaExiste>(new AlterarNomeMissao(1, 1, talhao, "M")).Nome);
                Assert.Equal("M2", s.Armazem.Todos(typeof(Missao)).Cast<Missao>().Single(x => x.Identidade.Talhao.Valor == talhao).Nome.Valor);

                // The first argument is the recipe identity, so recipe 9 is reported as unknown.
                Assert.Equal("ReceitaNaoEncontrada{\"Identidade\":9}", J(s, new CadastrarReceitaMissao(9, 1, 1, -1, null, null, null)));
                var m = s.Evento<MissaoNaoEncontrada>(new CadastrarReceitaMissao(1, 1, 1, 9, null, null, null));
                Assert.Equal((1, 1, 9), (m.IdentidadeOrdemServico, m.IdentidadeOperacao, m.IdentidadeTalhao));
                Assert.Empty(s.Armazem.Todos(typeof(ReceitaMissao)));
                // Only the missions on field -1 and on the new field exist; every rejected command
                // above stored nothing.
                Assert.Equal(2, s.Armazem.Todos(typeof(Missao)).Count);
            }
        }

        [Fact]
        public void Alterar_datas_missao_aplica_as_duas_datas_e_nada_quando_iguais()
        {
            using (var s = ComMissao())
            {
                // Both dates are applied in one event. They are not split into separate start and
                // end events.
                var e = s.Evento<DatasMissaoAlteradas>(new AlterarDatasMissao(1, 1, -1, D(2), D(3)));
                Assert.Equal((D(2), D(3)), (e.NovaDataInicio, e.NovaDataFim));
                Assert.Equal((D(2), D(3)), (Um<Missao>(s).DataInicio, Um<Missao>(s).DataFim));
                s.Evento<DatasMissaoAlteradas>(new AlterarDatasMissao(1, 1, -1, D(4), D(5)));
                Assert.Equal((D(4), D(5)), (Um<Missao>(s).DataInicio, Um<Missao>(s).DataFim));
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // The same dates, and an AlterarMissao repeating every current value, produce no
                // events.
                Assert.Empty(s.Enviar(new AlterarDatasMissao(1, 1, -1, D(4), D(5))));
                Assert.Empty(s.Enviar(new AlterarMissao(1, 1, -1, "M", D(4), D(5), A, null)));
                // An end date before the start date is refused. The next checks confirm the stored
                // dates and the sync output are untouched.
                s.Evento<NaoPermitidaDataFimMenorDataFimMissao>(new AlterarDatasMissao(1, 1, -1, D(6), D(5)));
                Assert.Equal((D(4), D(5)), (Um<Missao>(s).DataInicio, Um<Missao>(s).DataFim));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
            }
        }

        [Fact]
        public void Missao_com_receita_e_contrato_com_missao_nao_sao_descadastrados()
        {
            using (var s = ComMissao())
            {
                // A recipe under the mission blocks the mission's removal, and the mission blocks
                // the contract's removal.
                s.Enviar(new CadastrarReceitaMissao(1, 1, 1, -1, null, 1f, null));
                s.Evento<NaoPermitidoDescadastrarMissaoComSubordinados>(new DescadastrarMissao(1, 1, -1));
                Um<Missao>(s);
                s.Evento<ReceitaMissaoDescadastrada>(new DescadastrarReceitaMissao(1, 1, 1, -1));
                s.Evento<NaoPermitidoDescadastrarContratoOperacionalComSubordinados>(new DescadastrarContratoOperacional(1, 1));
                s.Evento<MissaoDescadastrada>(new DescadastrarMissao(1, 1, -1));
                s.Evento<ContratoOperacionalDescadastrado>(new DescadastrarContratoOperacional(1, 1));
            }
        }
    }
}
