using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorSecaoProdutoAplicacao;
using Solribex.Domain.Application.Messaging;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Base and Arvore return a live Sistema that they do not dispose. Each test owns it through
    /// its own using block.
    /// </summary>
    public class ModuloConfiguracaoOperacaoTestes
    {

        // Operation 1 and sensor events 1 and 2, which the module's records refer to.
        private static Sistema Base()
        {
            // Each later command here passes identity 1 of a record sent before it, so this order
            // has to be kept for the references to resolve.
            var s = new Sistema();
            s.Enviar(new CadastrarTipoAtividade("T"));
            s.Enviar(new CadastrarAplicativo("A"));
            s.Enviar(new CadastrarAtividade(1, "At", 1));
            s.Enviar(new CadastrarOperacao(1, "Op", "r", "p"));
            s.Enviar(new CadastrarTipoEventoSensor("TS"));
            // The two sensor events become identities 1 and 2, the pair that the sensor tests link
            // to and use as the second half of each sensor key.
            s.Enviar(new CadastrarEventoSensor("Vazao", UnidadeMedida.Litro, null, 1));
            s.Enviar(new CadastrarEventoSensor("Pressao", UnidadeMedida.Unidade, 2f, 1));
            return s;
        }

        // Base plus one record with identity 1 of every kind: configuration, product, sections, controller.
        private static Sistema Arvore()
        {
            // Each record names the one before it by identity 1, so the order is fixed. The values
            // sent here are what later tests treat as current: product section offsets x 0.5 and y
            // 1 with width 3, controller number 1, and controller section offsets x 0.1 and y 0.2
            // with width 2.
            var s = Base();
            s.Enviar(new CadastrarConfiguracaoOperacao("Cfg", 1));
            s.Enviar(new CadastrarProdutoAplicacao("PA", 1));
            s.Enviar(new CadastrarSecaoProdutoAplicacao("SPA", 0.5f, 1f, 3f, 1));
            s.Enviar(new CadastrarControlador("C", 1, 1));
            s.Enviar(new CadastrarSecaoControlador("SC", 0.1f, 0.2f, 2f, 1));
            return s;
        }

        /// <summary>
        /// Accepted path for configurations, plus a check of how many sync entries those commands
        /// wrote.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_configuracao_operacao()
        {
            using (var s = Base())
            {
                // The first configuration gets identity 1 and reports operation 1 and its name.
                var e = s.Evento<ConfiguracaoOperacaoCadastrada>(new CadastrarConfiguracaoOperacao("A", 1));
                Assert.Equal((1, 1, "A"), (e.Identidade, e.Operacao, e.Nome));
                Assert.Equal(2, s.Evento<ConfiguracaoOperacaoCadastrada>(new CadastrarConfiguracaoOperacao("B", 1)).Identidade);
                Assert.Equal("A2", s.Evento<NomeConfiguracaoOperacaoAlterado>(new AlterarNomeConfiguracaoOperacao(1, "A2")).NovoNome);
                Assert.Equal(new[] { "A2", "B" }, s.Todos<ConfiguracaoOperacao>().Select(c => c.Nome.Valor).OrderBy(n => n));
                // The removal event carries the name of the removed configuration, B.
                Assert.Equal("B", s.Evento<ConfiguracaoOperacaoDescadastrada>(new DescadastrarConfiguracaoOperacao(2)).Nome);
                // Renaming the removed configuration 2 is answered with its identity.
                Assert.Equal(2, s.Evento<ConfiguracaoOperacaoNaoEncontrada>(new AlterarNomeConfiguracaoOperacao(2, "X")).Identidade);
                Assert.Equal(1, Assert.Single(s.Todos<ConfiguracaoOperacao>()).Identidade.Valor);
                // The expected 4 equals the number of accepted configuration commands in this
                // test: two registrations, one rename and one removal. Entries are matched by the
                // namespace of their type.
                Assert.Equal(4, s.Armazem.SaidaSincronizacao.Count(c => c.GetType().Namespace.EndsWith("ConfiguracoesOperacao")));
            }
        }

        /// <summary>
        /// Accepted path for products under configuration 1.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_produto_aplicacao()
        {
            using (var s = Base())
            {
                s.Enviar(new CadastrarConfiguracaoOperacao("Cfg", 1));
                var e = s.Evento<ProdutoAplicacaoCadastrado>(new CadastrarProdutoAplicacao("P1", 1));
                Assert.Equal((1, 1, "P1"), (e.Identidade, e.ConfiguracaoOperacao, e.Nome));
                Assert.Equal(2, s.Evento<ProdutoAplicacaoCadastrado>(new CadastrarProdutoAplicacao("P2", 1)).Identidade);
                // The rename event itself is discarded, and the stored name is checked instead.
                s.Evento<NomeProdutoAplicacaoAlterado>(new AlterarNomeProdutoAplicacao(2, "P2b"));
                Assert.Equal("P2b", s.Todos<ProdutoAplicacao>().Single(p => p.Identidade.Valor == 2).Nome.Valor);
                // The removal event reports P2b, so it carries the name as it stood at removal,
                // after the rename.
                Assert.Equal("P2b", s.Evento<ProdutoAplicacaoDescadastrado>(new DescadastrarProdutoAplicacao(2)).Nome);
                // A second removal of 2 answers ProdutoAplicacaoNaoEncontrado with 2.
                Assert.Equal(2, s.Evento<ProdutoAplicacaoNaoEncontrado>(new DescadastrarProdutoAplicacao(2)).Identidade);
                Assert.Equal("P1", Assert.Single(s.Todos<ProdutoAplicacao>()).Nome.Valor);
            }
        }

        /// <summary>
        /// Accepted path for product sections, including their geometry.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_secao_produto_aplicacao()
        {
            using (var s = Base())
            {
                s.Enviar(new CadastrarConfiguracaoOperacao("Cfg", 1));
                s.Enviar(new CadastrarProdutoAplicacao("PA", 1));
                // Registration takes name, x offset, y offset, width, then the product, as the
                // event fields show.
                var e = s.Evento<SecaoProdutoAplicacaoCadastrada>(new CadastrarSecaoProdutoAplicacao("S1", 0.5f, 1f, 3f, 1));
                Assert.Equal((1, 1, "S1", 0.5f, 1f, 3f), (e.Identidade, e.ProdutoAplicacao, e.Nome, e.DeslocamentoX, e.DeslocamentoY, e.Largura));
                // Zero offsets are accepted, and the second section gets identity 2.
                Assert.Equal(2, s.Evento<SecaoProdutoAplicacaoCadastrada>(new CadastrarSecaoProdutoAplicacao("S2", 0, 0, 1f, 1)).Identidade);
                s.Evento<NomeSecaoProdutoAplicacaoAlterado>(new AlterarNomeSecaoProdutoAplicacao(1, "S1b"));
                // The change command takes identity, width, x offset, y offset, which is a
                // different order from registration: (1, 4, 0.7, 1.2) means width 4, x 0.7, y 1.2.
                var c = s.Evento<ConfiguracaoSecaoProdutoAplicacaoAlterado>(new AlterarConfiguracaoSecaoProdutoAplicacao(1, 4f, 0.7f, 1.2f));
                Assert.Equal((4f, 0.7f, 1.2f), (c.NovaLargura, c.NovoDeslocamentoX, c.NovoDeslocamentoY));
                var g = s.Todos<SecaoProdutoAplicacao>().Single(x => x.Identidade.Valor == 1);
                // The stored record shows both the rename and the new geometry.
                Assert.Equal(("S1b", 4f, 0.7f, 1.2f), (g.Nome.Valor, g.Largura.Value, g.DeslocamentoX, g.DeslocamentoY));
                // Removing section 2 reports its name, and renaming it afterwards is answered as
                // not found.
                Assert.Equal("S2", s.Evento<SecaoProdutoAplicacaoDescadastrada>(new DescadastrarSecaoProdutoAplicacao(2)).Nome);
                Assert.Equal(2, s.Evento<SecaoProdutoAplicacaoNaoEncontrada>(new AlterarNomeSecaoProdutoAplicacao(2, "X")).Identidade);
                Assert.Single(s.Todos<SecaoProdutoAplicacao>());
            }
        }

        /// <summary>
        /// Accepted path for controllers under product section 1.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_controlador()
        {
            using (var s = Base())
            {
                s.Enviar(new CadastrarConfiguracaoOperacao("Cfg", 1));
                s.Enviar(new CadastrarProdutoAplicacao("PA", 1));
                s.Enviar(new CadastrarSecaoProdutoAplicacao("S", 0, 0, 1f, 1));
                // Registration takes name, controller number, then the product section. The event
                // carries the number as a short.
                var e = s.Evento<ControladorCadastrado>(new CadastrarControlador("C1", 3, 1));
                Assert.Equal((1, 1, "C1", (short)3), (e.Identidade, e.SecaoProdutoAplicacao, e.Nome, e.NumeroControlador));
                Assert.Equal(2, s.Evento<ControladorCadastrado>(new CadastrarControlador("C2", 4, 1)).Identidade);
                s.Evento<NomeControladorAlterado>(new AlterarNomeControlador(1, "C1b"));
                // The renumber event carries the new number 7, and the record then holds both the
                // new name and the new number.
                Assert.Equal(7, s.Evento<NumeroControladorAlterado>(new AlterarNumeroControlador(1, 7)).NovoNumeroControlador);
                var g = s.Todos<Controlador>().Single(x => x.Identidade.Valor == 1);
                Assert.Equal(("C1b", (short)7), (g.Nome.Valor, g.NumeroControlador.Valor));
                Assert.Equal("C2", s.Evento<ControladorDescadastrado>(new DescadastrarControlador(2)).Nome);
                // Renumbering the removed controller 2 is answered with ControladorNaoEncontrado.
                Assert.Equal(2, s.Evento<ControladorNaoEncontrado>(new AlterarNumeroControlador(2, 1)).Identidade);
                Assert.Single(s.Todos<Controlador>());
            }
        }

        /// <summary>
        /// Accepted path for controller sections on top of Arvore.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_secao_controlador()
        {
            using (var s = Arvore())
            {
                // Arvore already holds section SC as identity 1, so this one gets 2 under
                // controller 1.
                var e = s.Evento<SecaoControladorCadastrada>(new CadastrarSecaoControlador("X1", 0.3f, 0.4f, 2.5f, 1));
                Assert.Equal((2, 1, "X1", 0.3f, 0.4f, 2.5f), (e.Identidade, e.Controlador, e.Nome, e.DeslocamentoX, e.DeslocamentoY, e.Largura));
                s.Evento<NomeSecaoControladorAlterado>(new AlterarNomeSecaoControlador(2, "X1b"));
                // Argument order is identity, width, x, y, so the record ends with width 3, x 0.5
                // and y 0.6.
                s.Evento<ConfiguracaoSecaoControladorAlterada>(new AlterarConfiguracaoSecaoControlador(2, 3f, 0.5f, 0.6f));
                var g = s.Todos<SecaoControlador>().Single(x => x.Identidade.Valor == 2);
                Assert.Equal(("X1b", 3f, 0.5f, 0.6f), (g.Nome.Valor, g.Largura.Value, g.DeslocamentoX, g.DeslocamentoY));
                Assert.Equal("X1b", s.Evento<SecaoControladorDescadastrada>(new DescadastrarSecaoControlador(2)).Nome);
                Assert.Equal(2, s.Evento<SecaoControladorNaoEncontrada>(new DescadastrarSecaoControlador(2)).Identidade);
                // Only the Arvore section SC remains after the removal.
                Assert.Equal("SC", Assert.Single(s.Todos<SecaoControlador>()).Nome.Valor);
            }
        }

        /// <summary>
        /// Accepted path for configuration sensors, keyed by configuration and sensor event.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_sensor_configuracao_operacao()
        {
            using (var s = Arvore())
            {
                // Arguments are configuration, sensor event, name, number. The pair (1, 1)
                // identifies the record, so the event exposes no single identity.
                var e = s.Evento<SensorConfiguracaoOperacaoCadastrado>(new CadastrarSensorConfiguracaoOperacao(1, 1, "A", 1));
                Assert.Equal((1, 1, "A", 1), (e.ConfiguracaoOperacao, e.EventoSensor, e.Nome, e.NumeroSensor));
                s.Evento<SensorConfiguracaoOperacaoCadastrado>(new CadastrarSensorConfiguracaoOperacao(1, 2, "B", 2));
                s.Evento<NomeSensorConfiguracaoOperacaoAlterado>(new AlterarNomeSensorConfiguracaoOperacao(1, 1, "A2"));
                s.Evento<NumeroSensorConfiguracaoOperacaoAlterado>(new AlterarNumeroSensorConfiguracaoOperacao(1, 1, 5));
                // The record is found through the sensor-event half of its two-part identity.
                var g = s.Todos<SensorConfiguracaoOperacao>().Single(x => x.Identidade.EventoSensor.Valor == 1);
                Assert.Equal(("A2", 5), (g.Nome.Valor, g.NumeroSensor.Valor));
                // Removal takes the pair (1, 2) and reports the removed name B.
                Assert.Equal("B", s.Evento<SensorConfiguracaoOperacaoDescadastrado>(new DescadastrarSensorConfiguracaoOperacao(1, 2)).Nome);
                // The not-found reply carries both halves of the requested key.
                var n = s.Evento<SensorConfiguracaoOperacaoNaoEncontrado>(new AlterarNomeSensorConfiguracaoOperacao(1, 2, "X"));
                Assert.Equal((1, 2), (n.IdentidadeConfiguracaoOperacao, n.IdentidadeEventoSensor));
                Assert.Single(s.Todos<SensorConfiguracaoOperacao>());
            }
        }

        /// <summary>
        /// Same path for controller sensors, keyed by controller and sensor event.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_sensor_controlador()
        {
            using (var s = Arvore())
            {
                var e = s.Evento<SensorControladorCadastrado>(new CadastrarSensorControlador(1, 1, "A", 1));
                Assert.Equal((1, 1, "A", 1), (e.Controlador, e.EventoSensor, e.Nome, e.NumeroSensor));
                s.Evento<SensorControladorCadastrado>(new CadastrarSensorControlador(1, 2, "B", 2));
                s.Evento<NomeSensorControladorAlterado>(new AlterarNomeSensorControlador(1, 1, "A2"));
                s.Evento<NumeroSensorControladorAlterado>(new AlterarNumeroSensorControlador(1, 1, 5));
                var g = s.Todos<SensorControlador>().Single(x => x.Identidade.EventoSensor.Valor == 1);
                Assert.Equal(("A2", 5), (g.Nome.Valor, g.NumeroSensor.Valor));
                Assert.Equal("B", s.Evento<SensorControladorDescadastrado>(new DescadastrarSensorControlador(1, 2)).Nome);
                // An unknown pair on renumber is answered with both halves, (1, 2).
                var n = s.Evento<SensorControladorNaoEncontrado>(new AlterarNumeroSensorControlador(1, 2, 3));
                Assert.Equal((1, 2), (n.IdentidadeControlador, n.IdentidadeEventoSensor));
                Assert.Single(s.Todos<SensorControlador>());
            }
        }

        /// <summary>
        /// Same path for product sensors, keyed by product and sensor event.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_sensor_produto_aplicacao()
        {
            using (var s = Arvore())
            {
                var e = s.Evento<SensorProdutoAplicacaoCadastrado>(new CadastrarSensorProdutoAplicacao(1, 1, "A", 1));
                Assert.Equal((1, 1, "A", 1), (e.ProdutoAplicacao, e.EventoSensor, e.Nome, e.NumeroSensor));
                s.Evento<SensorProdutoAplicacaoCadastrado>(new CadastrarSensorProdutoAplicacao(1, 2, "B", 2));
                s.Evento<NomeSensorProdutoAplicacaoAlterado>(new AlterarNomeSensorProdutoAplicacao(1, 1, "A2"));
                s.Evento<NumeroSensorProdutoAplicacaoAlterado>(new AlterarNumeroSensorProdutoAplicacao(1, 1, 5));
                var g = s.Todos<SensorProdutoAplicacao>().Single(x => x.Identidade.EventoSensor.Valor == 1);
                Assert.Equal(("A2", 5), (g.Nome.Valor, g.NumeroSensor.Valor));
                Assert.Equal("B", s.Evento<SensorProdutoAplicacaoDescadastrado>(new DescadastrarSensorProdutoAplicacao(1, 2)).Nome);
                // A repeated removal of (1, 2) is answered with both halves of the key.
                var n = s.Evento<SensorProdutoAplicacaoNaoEncontrado>(new DescadastrarSensorProdutoAplicacao(1, 2));
                Assert.Equal((1, 2), (n.IdentidadeProdutoAplicacao, n.IdentidadeEventoSensor));
                Assert.Single(s.Todos<SensorProdutoAplicacao>());
            }
        }

        /// <summary>
        /// Same path for product-section sensors, keyed by product section and sensor event.
        /// </summary>
        [Fact]
        public void Cadastrar_alterar_e_descadastrar_sensor_secao_produto_aplicacao()
        {
            using (var s = Arvore())
            {
                var e = s.Evento<SensorSecaoProdutoAplicacaoCadastrado>(new CadastrarSensorSecaoProdutoAplicacao(1, 1, "A", 1));
                Assert.Equal((1, 1, "A", 1), (e.SecaoProdutoAplicacao, e.EventoSensor, e.Nome, e.NumeroSensor));
                s.Evento<SensorSecaoProdutoAplicacaoCadastrado>(new CadastrarSensorSecaoProdutoAplicacao(1, 2, "B", 2));
                s.Evento<NomeSensorSecaoProdutoAplicacaoAlterado>(new AlterarNomeSensorSecaoProdutoAplicacao(1, 1, "A2"));
                s.Evento<NumeroSensorSecaoProdutoAplicacaoAlterado>(new AlterarNumeroSensorSecaoProdutoAplicacao(1, 1, 5));
                var g = s.Todos<SensorSecaoProdutoAplicacao>().Single(x => x.Identidade.EventoSensor.Valor == 1);
                Assert.Equal(("A2", 5), (g.Nome.Valor, g.NumeroSensor.Valor));
                Assert.Equal("B", s.Evento<SensorSecaoProdutoAplicacaoDescadastrado>(new DescadastrarSensorSecaoProdutoAplicacao(1, 2)).Nome);
                // Renaming the removed (1, 2) is answered with both halves of the key.
                var n = s.Evento<SensorSecaoProdutoAplicacaoNaoEncontrado>(new AlterarNomeSensorSecaoProdutoAplicacao(1, 2, "X"));
                Assert.Equal((1, 2), (n.IdentidadeSecaoProdutoAplicacao, n.IdentidadeEventoSensor));
                Assert.Single(s.Todos<SensorSecaoProdutoAplicacao>());
            }
        }

        /// <summary>
        /// Duplicate names are refused on both registration and rename for all nine record kinds,
        /// with nothing written.
        /// </summary>
        [Fact]
        public void Nomes_repetidos_sao_recusados_ao_cadastrar_e_ao_renomear()
        {
            using (var s = Arvore())
            {
                // Each kind gets a second record, so renames have a target with identity 2 or a
                // key of (1, 2).
                s.Enviar(new CadastrarConfiguracaoOperacao("Cfg2", 1));
                s.Enviar(new CadastrarProdutoAplicacao("PA2", 1));
                s.Enviar(new CadastrarSecaoProdutoAplicacao("SPA2", 0, 0, 1f, 1));
                s.Enviar(new CadastrarControlador("C2", 2, 1));
                s.Enviar(new CadastrarSecaoControlador("SC2", 0, 0, 1f, 1));
                // Both sensors under configuration 1 use number 1, and the final count shows both
                // were stored. So repeated numbers under one parent are accepted.
                s.Enviar(new CadastrarSensorConfiguracaoOperacao(1, 1, "SO", 1));
                s.Enviar(new CadastrarSensorConfiguracaoOperacao(1, 2, "SO2", 1));
                s.Enviar(new CadastrarSensorControlador(1, 1, "SCt", 1));
                s.Enviar(new CadastrarSensorControlador(1, 2, "SCt2", 1));
                s.Enviar(new CadastrarSensorProdutoAplicacao(1, 1, "SP", 1));
                s.Enviar(new CadastrarSensorProdutoAplicacao(1, 2, "SP2", 1));
                s.Enviar(new CadastrarSensorSecaoProdutoAplicacao(1, 1, "SS", 1));
                s.Enviar(new CadastrarSensorSecaoProdutoAplicacao(1, 2, "SS2", 1));
                // This snapshot of the sync output is compared at the end to show that none of the
                // refusals wrote anything.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Equal("Cfg", s.Evento<NomeConfiguracaoOperacaoJaExiste>(new CadastrarConfiguracaoOperacao("Cfg", 1)).Nome);
                // Renaming configuration 2 to Cfg, which configuration 1 holds, is refused with
                // the clashing name.
                Assert.Equal("Cfg", s.Evento<NomeConfiguracaoOperacaoJaExiste>(new AlterarNomeConfiguracaoOperacao(2, "Cfg")).Nome);
                Assert.Equal("PA", s.Evento<NomeProdutoAplicacaoJaExiste>(new CadastrarProdutoAplicacao("PA", 1)).Nome);
                Assert.Equal("PA", s.Evento<NomeProdutoAplicacaoJaExiste>(new AlterarNomeProdutoAplicacao(2, "PA")).Nome);
                Assert.Equal("SPA", s.Evento<NomeSecaoProdutoAplicacaoJaExiste>(new CadastrarSecaoProdutoAplicacao("SPA", 0, 0, 1f, 1)).Nome);
                Assert.Equal("SPA", s.Evento<NomeSecaoProdutoAplicacaoJaExiste>(new AlterarNomeSecaoProdutoAplicacao(2, "SPA")).Nome);
                Assert.Equal("C", s.Evento<NomeControladorJaExiste>(new CadastrarControlador("C", 9, 1)).Nome);
                Assert.Equal("C", s.Evento<NomeControladorJaExiste>(new AlterarNomeControlador(2, "C")).Nome);
                Assert.Equal("SC", s.Evento<NomeSecaoControladorJaExiste>(new CadastrarSecaoControlador("SC", 0, 0, 1f, 1)).Nome);
                Assert.Equal("SC", s.Evento<NomeSecaoControladorJaExiste>(new AlterarNomeSecaoControlador(2, "SC")).Nome);
                // Sensor names clash across parents. Registering SO under configuration 2 is
                // refused because configuration 1 already has a sensor named SO.
                s.Evento<NomeSensorConfiguracaoOperacaoJaExiste>(new CadastrarSensorConfiguracaoOperacao(2, 1, "SO", 1));
                // Renaming the sensor keyed (1, 2) to SO clashes with the one keyed (1, 1).
                s.Evento<NomeSensorConfiguracaoOperacaoJaExiste>(new AlterarNomeSensorConfiguracaoOperacao(1, 2, "SO"));
                s.Evento<NomeSensorControladorJaExiste>(new CadastrarSensorControlador(2, 1, "SCt", 1));
                s.Evento<NomeSensorControladorJaExiste>(new AlterarNomeSensorControlador(1, 2, "SCt"));
                s.Evento<NomeSensorProdutoAplicacaoJaExiste>(new CadastrarSensorProdutoAplicacao(2, 1, "SP", 1));
                s.Evento<NomeSensorProdutoAplicacaoJaExiste>(new AlterarNomeSensorProdutoAplicacao(1, 2, "SP"));
                s.Evento<NomeSensorSecaoProdutoAplicacaoJaExiste>(new CadastrarSensorSecaoProdutoAplicacao(2, 1, "SS", 1));
                s.Evento<NomeSensorSecaoProdutoAplicacaoJaExiste>(new AlterarNomeSensorSecaoProdutoAplicacao(1, 2, "SS"));
                // The count is unchanged, so every refusal above left the sync output alone.
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // The renamed targets still carry their original names, Cfg2 and SO2.
                Assert.Equal("Cfg2", s.Todos<ConfiguracaoOperacao>().Single(x => x.Identidade.Valor == 2).Nome.Valor);
                Assert.Equal("SO2", s.Todos<SensorConfiguracaoOperacao>().Single(x => x.Identidade.EventoSensor.Valor == 2).Nome.Valor);
                // All nine kinds still hold exactly two records each, so no refused command added
                // or removed one.
                Assert.Equal(Enumerable.Repeat(2, 9), new[] { s.Todos<ConfiguracaoOperacao>().Count, s.Todos<SecaoControlador>().Count, s.Todos<ProdutoAplicacao>().Count, s.Todos<SecaoProdutoAplicacao>().Count,
                    s.Todos<Controlador>().Count, s.Todos<SensorConfiguracaoOperacao>().Count, s.Todos<SensorControlador>().Count,
                    s.Todos<SensorProdutoAplicacao>().Count, s.Todos<SensorSecaoProdutoAplicacao>().Count });
            }
        }

        /// <summary>
        /// Unknown parents are answered with the parent kind's not-found response, carrying the
        /// identity that was sent.
        /// </summary>
        [Fact]
        public void Pais_desconhecidos_sao_respondidos_com_a_identidade_pedida()
        {
            using (var s = Arvore())
            {
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // Each reply carries the requested identity. The 42 used for the product section
                // shows the value is taken from the command.
                Assert.Equal(9, s.Evento<OperacaoNaoEncontrada>(new CadastrarConfiguracaoOperacao("N", 9)).Identidade);
                Assert.Equal(9, s.Evento<ConfiguracaoOperacaoNaoEncontrada>(new CadastrarProdutoAplicacao("N", 9)).Identidade);
                Assert.Equal(42, s.Evento<ProdutoAplicacaoNaoEncontrado>(new CadastrarSecaoProdutoAplicacao("N", 0, 0, 1f, 42)).Identidade);
                Assert.Equal(9, s.Evento<SecaoProdutoAplicacaoNaoEncontrada>(new CadastrarControlador("N", 1, 9)).Identidade);
                Assert.Equal(9, s.Evento<ControladorNaoEncontrado>(new CadastrarSecaoControlador("N", 0, 0, 1f, 9)).Identidade);
                // Sensor commands check both halves of the key. An unknown parent gets the parent
                // kind's response, and an unknown sensor event gets EventoSensorNaoEncontrado.
                Assert.Equal(9, s.Evento<ConfiguracaoOperacaoNaoEncontrada>(new CadastrarSensorConfiguracaoOperacao(9, 1, "N", 1)).Identidade);
                Assert.Equal(9, s.Evento<EventoSensorNaoEncontrado>(new CadastrarSensorConfiguracaoOperacao(1, 9, "N", 1)).Identidade);
                Assert.Equal(9, s.Evento<ControladorNaoEncontrado>(new CadastrarSensorControlador(9, 1, "N", 1)).Identidade);
                Assert.Equal(9, s.Evento<EventoSensorNaoEncontrado>(new CadastrarSensorControlador(1, 9, "N", 1)).Identidade);
                Assert.Equal(9, s.Evento<ProdutoAplicacaoNaoEncontrado>(new CadastrarSensorProdutoAplicacao(9, 1, "N", 1)).Identidade);
                Assert.Equal(9, s.Evento<EventoSensorNaoEncontrado>(new CadastrarSensorProdutoAplicacao(1, 9, "N", 1)).Identidade);
                Assert.Equal(9, s.Evento<SecaoProdutoAplicacaoNaoEncontrada>(new CadastrarSensorSecaoProdutoAplicacao(9, 1, "N", 1)).Identidade);
                Assert.Equal(9, s.Evento<EventoSensorNaoEncontrado>(new CadastrarSensorSecaoProdutoAplicacao(1, 9, "N", 1)).Identidade);
                // No refused registration wrote a sync entry.
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // Each record kind still holds only its Arvore record, and no sensors exist.
                Assert.Single(s.Todos<ConfiguracaoOperacao>());
                Assert.Single(s.Todos<ProdutoAplicacao>());
                Assert.Single(s.Todos<SecaoProdutoAplicacao>());
                Assert.Single(s.Todos<Controlador>());
                Assert.Single(s.Todos<SecaoControlador>());
                // Concat<object> is needed to join sequences of four different sensor types into
                // one for the emptiness check.
                Assert.Empty(s.Todos<SensorConfiguracaoOperacao>().Concat<object>(s.Todos<SensorControlador>())
                    .Concat(s.Todos<SensorProdutoAplicacao>()).Concat(s.Todos<SensorSecaoProdutoAplicacao>()));
            }
        }

        /// <summary>
        /// Unknown identities are answered on change and removal for every record kind.
        /// </summary>
        [Fact]
        public void Identidades_desconhecidas_sao_respondidas_ao_alterar_e_descadastrar()
        {
            using (var s = Arvore())
            {
                // Identity 9 is unknown for every single-key kind, and each reply echoes it.
                Assert.Equal(9, s.Evento<ConfiguracaoOperacaoNaoEncontrada>(new DescadastrarConfiguracaoOperacao(9)).Identidade);
                Assert.Equal(9, s.Evento<ProdutoAplicacaoNaoEncontrado>(new AlterarNomeProdutoAplicacao(9, "N")).Identidade);
                Assert.Equal(9, s.Evento<SecaoProdutoAplicacaoNaoEncontrada>(new AlterarConfiguracaoSecaoProdutoAplicacao(9, 1f, 0, 0)).Identidade);
                Assert.Equal(9, s.Evento<SecaoProdutoAplicacaoNaoEncontrada>(new DescadastrarSecaoProdutoAplicacao(9)).Identidade);
                Assert.Equal(9, s.Evento<ControladorNaoEncontrado>(new AlterarNomeControlador(9, "N")).Identidade);
                Assert.Equal(9, s.Evento<ControladorNaoEncontrado>(new DescadastrarControlador(9)).Identidade);
                Assert.Equal(9, s.Evento<SecaoControladorNaoEncontrada>(new AlterarNomeSecaoControlador(9, "N")).Identidade);
                Assert.Equal(9, s.Evento<SecaoControladorNaoEncontrada>(new AlterarConfiguracaoSecaoControlador(9, 1f, 0, 0)).Identidade);
                // Arvore registers no sensors, so the pair (1, 1) is unknown for every sensor kind
                // even though both of its halves exist.
                s.Evento<SensorConfiguracaoOperacaoNaoEncontrado>(new AlterarNumeroSensorConfiguracaoOperacao(1, 1, 2));
                s.Evento<SensorConfiguracaoOperacaoNaoEncontrado>(new DescadastrarSensorConfiguracaoOperacao(1, 1));
                s.Evento<SensorControladorNaoEncontrado>(new AlterarNomeSensorControlador(1, 1, "N"));
                s.Evento<SensorControladorNaoEncontrado>(new DescadastrarSensorControlador(1, 1));
                s.Evento<SensorProdutoAplicacaoNaoEncontrado>(new AlterarNomeSensorProdutoAplicacao(1, 1, "N"));
                s.Evento<SensorProdutoAplicacaoNaoEncontrado>(new AlterarNumeroSensorProdutoAplicacao(1, 1, 2));
                s.Evento<SensorSecaoProdutoAplicacaoNaoEncontrado>(new AlterarNumeroSensorSecaoProdutoAplicacao(1, 1, 2));
                s.Evento<SensorSecaoProdutoAplicacaoNaoEncontrado>(new DescadastrarSensorSecaoProdutoAplicacao(1, 1));
            }
        }

        /// <summary>
        /// Changing any record to the value it already holds produces no response and no sync
        /// entry.
        /// </summary>
        [Fact]
        public void Alterar_para_o_valor_atual_nada_responde_nem_grava()
        {
            using (var s = Arvore())
            {
                // Each sensor gets a different number, 1 to 4, so the renumbering commands below
                // can each repeat their own sensor's current value.
                s.Enviar(new CadastrarSensorConfiguracaoOperacao(1, 1, "SO", 1));
                s.Enviar(new CadastrarSensorControlador(1, 1, "SCt", 2));
                s.Enviar(new CadastrarSensorProdutoAplicacao(1, 1, "SP", 3));
                s.Enviar(new CadastrarSensorSecaoProdutoAplicacao(1, 1, "SS", 4));
                // This is the baseline sync count before the no-op commands.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                // Each command repeats a value already held from Arvore or from the lines above.
                // The section configurations are given in change order (width, x, y): 3, 0.5, 1
                // for the product section and 2, 0.1, 0.2 for the controller section.
                Command[] comandos =
                {
                    new AlterarNomeConfiguracaoOperacao(1, "Cfg"), new AlterarNomeProdutoAplicacao(1, "PA"),
                    new AlterarNomeSecaoProdutoAplicacao(1, "SPA"), new AlterarConfiguracaoSecaoProdutoAplicacao(1, 3f, 0.5f, 1f),
                    new AlterarNomeControlador(1, "C"), new AlterarNumeroControlador(1, 1),
                    new AlterarNomeSecaoControlador(1, "SC"), new AlterarConfiguracaoSecaoControlador(1, 2f, 0.1f, 0.2f),
                    new AlterarNomeSensorConfiguracaoOperacao(1, 1, "SO"), new AlterarNumeroSensorConfiguracaoOperacao(1, 1, 1),
                    new AlterarNomeSensorControlador(1, 1, "SCt"), new AlterarNumeroSensorControlador(1, 1, 2),
                    new AlterarNomeSensorProdutoAplicacao(1, 1, "SP"), new AlterarNumeroSensorProdutoAplicacao(1, 1, 3),
                    new AlterarNomeSensorSecaoProdutoAplicacao(1, 1, "SS"), new AlterarNumeroSensorSecaoProdutoAplicacao(1, 1, 4),
                };
                // Every command in the list must produce an empty response.
                foreach (var c in comandos)
                    Assert.Empty(s.Enviar(c));
                // The unchanged count shows that none of the no-op commands wrote anything.
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
            }
        }

        /// <summary>
        /// A section configuration change is accepted when only one of width, x or y differs, and
        /// the other two are kept.
        /// </summary>
        [Fact]
        public void Configuracao_de_secao_grava_deslocamentos_e_largura_cada_um_sozinho()
        {
            using (var s = Arvore())
            {
                // Product-application section starts at (largura 3, x 0.5, y 1), controller section at (2, 0.1, 0.2).
                s.Evento<ConfiguracaoSecaoProdutoAplicacaoAlterado>(new AlterarConfiguracaoSecaoProdutoAplicacao(1, 3f, 0.9f, 1f));
                // Only y changes, from 1 to 1.5, after the step before set x to 0.9, and width 3
                // stays.
                s.Evento<ConfiguracaoSecaoProdutoAplicacaoAlterado>(new AlterarConfiguracaoSecaoProdutoAplicacao(1, 3f, 0.9f, 1.5f));
                var p = Assert.Single(s.Todos<SecaoProdutoAplicacao>());
                Assert.Equal((3f, 0.9f, 1.5f), (p.Largura.Value, p.DeslocamentoX, p.DeslocamentoY));
                // Only the width changes, from 3 to 6, with both offsets unchanged.
                s.Evento<ConfiguracaoSecaoProdutoAplicacaoAlterado>(new AlterarConfiguracaoSecaoProdutoAplicacao(1, 6f, 0.9f, 1.5f));
                Assert.Equal(6f, Assert.Single(s.Todos<SecaoProdutoAplicacao>()).Largura.Value);
                // The controller section goes from x 0.1 to x 0.4 alone, then y from 0.2 to 0.8
                // alone.
                s.Evento<ConfiguracaoSecaoControladorAlterada>(new AlterarConfiguracaoSecaoControlador(1, 2f, 0.4f, 0.2f));
                s.Evento<ConfiguracaoSecaoControladorAlterada>(new AlterarConfiguracaoSecaoControlador(1, 2f, 0.4f, 0.8f));
                var c = Assert.Single(s.Todos<SecaoControlador>());
                Assert.Equal((2f, 0.4f, 0.8f), (c.Largura.Value, c.DeslocamentoX, c.DeslocamentoY));
                // Only the width changes, from 2 to 5.
                s.Evento<ConfiguracaoSecaoControladorAlterada>(new AlterarConfiguracaoSecaoControlador(1, 5f, 0.4f, 0.8f));
                Assert.Equal(5f, Assert.Single(s.Todos<SecaoControlador>()).Largura.Value);
                // Repeating the last controller section configuration is a no-op with no response.
                Assert.Empty(s.Enviar(new AlterarConfiguracaoSecaoControlador(1, 5f, 0.4f, 0.8f)));
            }
        }
    }
}
