using System;
using System.Collections.Generic;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoManutencao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoAlarme;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoGasto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoManutencao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoOcupacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoSensor;
using Solribex.Domain.Application.Messaging;
using Xunit;
using C = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao.Dados.ClassificacaoTipoEventoOcupacao;
using U = Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.UnidadeMedida;

namespace Tests
{
    public class ModuloEventoTestes
    {

        /// <summary>
        /// Compares the full ordered list of event types, so an extra, missing or reordered event
        /// fails the check.
        /// </summary>
        static void Tipos(List<EventMessage> l, params Type[] t) => Assert.Equal(t, l.Select(e => e.GetType()));

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_evento_alarme()
        {
            using (var s = new Sistema())
            {
                // The arguments are name, unit, default value and type identity. No alarm type was
                // registered first, yet the event is accepted with type 3.
                var c = s.Evento<EventoAlarmeCadastrado>(new CadastrarEventoAlarme("Calor", U.GrauCelsius, 90, 3));
                Assert.Equal((1, 3, "Calor"), (c.Identidade, c.IdentidadeTipo, c.Nome));
                // A null default value is accepted at registration.
                Assert.Equal(7, s.Evento<EventoAlarmeCadastrado>(new CadastrarEventoAlarmeComIdentidade(7, "Pressao", U.Bar, null, 3)).Identidade);
                s.Evento<NomeEventoAlarmeAlterado>(new AlterarNomeEventoAlarme(1, "Fogo"));
                s.Evento<ValorPadraoEventoAlarmeAlterado>(new AlterarValorPadraoEventoAlarme(1, 95));
                s.Evento<UnidadeMedidaEventoAlarmeAlterada>(new AlterarUnidadeMedidaEventoAlarme(1, U.Percentual));
                // The composite command takes the value before the unit, unlike registration, and
                // answers with name, value and unit events in that order.
                Tipos(s.Enviar(new AlterarEventoAlarme(7, "Vacuo", 2, U.Volt)), typeof(NomeEventoAlarmeAlterado), typeof(ValorPadraoEventoAlarmeAlterado), typeof(UnidadeMedidaEventoAlarmeAlterada));
                // Event 1 lists before event 7, and ValorPadrao?.Valor prints the default value,
                // or nothing when it is null.
                Assert.Equal(new[] { "Fogo Percentual 95", "Vacuo Volt 2" }, s.Todos<EventoAlarme>().Select(e => $"{e.Nome.Valor} {e.UnidadeMedida} {e.ValorPadrao?.Valor}"));
                s.Evento<EventoAlarmeDescadastrado>(new DescadastrarEventoAlarme(1));
                s.Evento<EventoAlarmeNaoEncontrado>(new AlterarNomeEventoAlarme(1, "X"));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_evento_gasto()
        {
            using (var s = new Sistema())
            {
                var c = s.Evento<EventoGastoCadastrado>(new CadastrarEventoGasto("Diesel", U.Litro, 50, 2));
                Assert.Equal((1, 2, "Diesel"), (c.Identidade, c.IdentidadeTipo, c.Nome));
                s.Evento<EventoGastoCadastrado>(new CadastrarEventoGastoComIdentidade(7, "Pneu", U.Unidade, null, 2));
                s.Evento<NomeEventoGastoAlterado>(new AlterarNomeEventoGasto(1, "Gasolina"));
                s.Evento<ValorPadraoEventoGastoAlterado>(new AlterarValorPadraoEventoGasto(1, 40));
                s.Evento<UnidadeMedidaEventoGastoAlterada>(new AlterarUnidadeMedidaEventoGasto(1, U.Real));
                // Every part differs from the stored event, so each of the three parts answers
                // with a change.
                Assert.Equal(3, s.Enviar(new AlterarEventoGasto(7, "Pneus", 4, U.Real)).Count);
                Assert.Equal(new[] { "Gasolina Real 40", "Pneus Real 4" }, s.Todos<EventoGasto>().Select(e => $"{e.Nome.Valor} {e.UnidadeMedida} {e.ValorPadrao?.Valor}"));
                s.Evento<EventoGastoDescadastrado>(new DescadastrarEventoGasto(1));
                // A second removal of identity 1 answers not found.
                s.Evento<EventoGastoNaoEncontrado>(new DescadastrarEventoGasto(1));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_evento_manutencao()
        {
            using (var s = new Sistema())
            {
                var c = s.Evento<EventoManutencaoCadastrado>(new CadastrarEventoManutencao("Troca oleo", U.Hora, 1, 4));
                Assert.Equal((1, 4, "Troca oleo"), (c.Identidade, c.IdentidadeTipo, c.Nome));
                s.Evento<EventoManutencaoCadastrado>(new CadastrarEventoManutencaoComIdentidade(7, "Filtro", U.Minuto, null, 4));
                s.Evento<NomeEventoManutencaoAlterado>(new AlterarNomeEventoManutencao(1, "Oleo"));
                s.Evento<ValorPadraoEventoManutencaoAlterado>(new AlterarValorPadraoEventoManutencao(1, 2));
                s.Evento<UnidadeMedidaEventoManutencaoAlterada>(new AlterarUnidadeMedidaEventoManutencao(1, U.Minuto));
                // Name, value and unit all change, so three events come back.
                Assert.Equal(3, s.Enviar(new AlterarEventoManutencao(7, "Filtros", 30, U.Hora)).Count);
                Assert.Equal(new[] { "Oleo Minuto 2", "Filtros Hora 30" }, s.Todos<EventoManutencao>().Select(e => $"{e.Nome.Valor} {e.UnidadeMedida} {e.ValorPadrao?.Valor}"));
                s.Evento<EventoManutencaoDescadastrado>(new DescadastrarEventoManutencao(1));
                // After removal, even a value change answers not found.
                s.Evento<EventoManutencaoNaoEncontrado>(new AlterarValorPadraoEventoManutencao(1, 3));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_evento_sensor()
        {
            using (var s = new Sistema())
            {
                var c = s.Evento<EventoSensorCadastrado>(new CadastrarEventoSensor("Rotacao", U.RotacaoPorMinuto, 1800, 5));
                Assert.Equal((1, 5, "Rotacao"), (c.Identidade, c.IdentidadeTipo, c.Nome));
                s.Evento<EventoSensorCadastrado>(new CadastrarEventoSensorComIdentidade(7, "Tensao", U.Volt, null, 5));
                s.Evento<NomeEventoSensorAlterado>(new AlterarNomeEventoSensor(1, "Giro"));
                s.Evento<ValorPadraoEventoSensorAlterado>(new AlterarValorPadraoEventoSensor(1, 2000));
                s.Evento<UnidadeMedidaEventoSensorAlterada>(new AlterarUnidadeMedidaEventoSensor(1, U.Unidade));
                // As with the other kinds, the composite change yields one event per changed part.
                Assert.Equal(3, s.Enviar(new AlterarEventoSensor(7, "Bateria", 12, U.Percentual)).Count);
                Assert.Equal(new[] { "Giro Unidade 2000", "Bateria Percentual 12" }, s.Todos<EventoSensor>().Select(e => $"{e.Nome.Valor} {e.UnidadeMedida} {e.ValorPadrao?.Valor}"));
                s.Evento<EventoSensorDescadastrado>(new DescadastrarEventoSensor(1));
                s.Evento<EventoSensorNaoEncontrado>(new AlterarUnidadeMedidaEventoSensor(1, U.Volt));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_evento_ocupacao()
        {
            using (var s = new Sistema())
            {
                // Occupation events have no default value: the arguments are name, unit and type
                // identity.
                var c = s.Evento<EventoOcupacaoCadastrado>(new CadastrarEventoOcupacao("Plantio", U.Hectare, 1));
                Assert.Equal((1, 1, "Plantio", U.Hectare), (c.Identidade, c.IdentidadeTipo, c.Nome, c.UnidadeMedida));
                s.Evento<EventoOcupacaoCadastrado>(new CadastrarEventoOcupacaoComIdentidade(7, "Almoco", U.Hora, 1));
                s.Evento<NomeEventoOcupacaoAlterado>(new AlterarNomeEventoOcupacao(1, "Colheita"));
                s.Evento<UnidadeMedidaEventoOcupacaoAlterada>(new AlterarUnidadeMedidaEventoOcupacao(1, U.Hora));
                // With no value part, the composite answers with just a name event and a unit
                // event.
                Tipos(s.Enviar(new AlterarEventoOcupacao(7, "Janta", U.Minuto)), typeof(NomeEventoOcupacaoAlterado), typeof(UnidadeMedidaEventoOcupacaoAlterada));
                Assert.Equal(new[] { "Colheita Hora", "Janta Minuto" }, s.Todos<EventoOcupacao>().Select(e => $"{e.Nome.Valor} {e.UnidadeMedida}"));
                s.Evento<EventoOcupacaoDescadastrado>(new DescadastrarEventoOcupacao(1));
                s.Evento<EventoOcupacaoNaoEncontrado>(new AlterarNomeEventoOcupacao(1, "X"));
            }
        }

        [Fact]
        public void Cadastro_de_evento_rejeita_nome_ou_identidade_repetidos_e_alteracao_identidade_desconhecida()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarEventoAlarme("A", U.Bar, 1, 1));
                s.Enviar(new CadastrarEventoOcupacao("O", U.Hora, 1));
                // The same name with a different unit is still refused.
                Assert.Equal("A", s.Evento<NomeEventoAlarmeJaExiste>(new CadastrarEventoAlarme("A", U.Volt, null, 1)).Nome);
                // Identity 1 is taken, so the explicit registration is refused even with a new
                // name.
                Assert.Equal(1, s.Evento<IdentidadeEventoAlarmeJaExiste>(new CadastrarEventoAlarmeComIdentidade(1, "B", U.Volt, null, 1)).Identidade);
                s.Evento<NomeEventoOcupacaoJaExiste>(new CadastrarEventoOcupacao("O", U.Hora, 1));
                s.Evento<IdentidadeEventoOcupacaoJaExiste>(new CadastrarEventoOcupacaoComIdentidade(1, "P", U.Hora, 1));
                // None of the refused registrations added anything, so a single event of each kind
                // remains.
                Assert.Single(s.Todos<EventoAlarme>());
                Assert.Single(s.Todos<EventoOcupacao>());
                // Every single-part command and the removal answer not found for identity 9.
                foreach (var c in new Command[] { new AlterarNomeEventoAlarme(9, "Z"), new AlterarValorPadraoEventoAlarme(9, 1), new AlterarUnidadeMedidaEventoAlarme(9, U.Volt), new DescadastrarEventoAlarme(9) })
                    Assert.Equal(9, s.Evento<EventoAlarmeNaoEncontrado>(c).Identidade);
                // The three parts of the composite each answer not found.
                Assert.Equal(3, s.Enviar(new AlterarEventoAlarme(9, "Z", 1, U.Volt)).OfType<EventoAlarmeNaoEncontrado>().Count());
            }
        }

        [Fact]
        public void Evento_sem_mudanca_nao_grava_e_alteracao_composta_responde_cada_parte()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarEventoAlarme("A", U.Bar, 1, 1));
                s.Enviar(new CadastrarEventoAlarme("B", U.Bar, null, 1));
                s.Enviar(new CadastrarEventoOcupacao("O", U.Hora, 1));
                s.Enviar(new CadastrarEventoOcupacao("P", U.Hora, 1));
                // Every command below either changes nothing or is refused, so none of them may
                // raise this count, as checked after the last one.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Empty(s.Enviar(new AlterarNomeEventoAlarme(1, "A")));
                Assert.Empty(s.Enviar(new AlterarValorPadraoEventoAlarme(1, 1)));
                // Event 2 has no default value, so setting null again is a no-op.
                Assert.Empty(s.Enviar(new AlterarValorPadraoEventoAlarme(2, null)));
                Assert.Empty(s.Enviar(new AlterarUnidadeMedidaEventoAlarme(1, U.Bar)));
                // A composite whose parts all match the stored event returns an empty list.
                Assert.Empty(s.Enviar(new AlterarEventoOcupacao(1, "O", U.Hora)));
                // A refused rename also writes nothing.
                s.Evento<NomeEventoAlarmeJaExiste>(new AlterarNomeEventoAlarme(2, "A"));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // The name is refused, the value changes from null to 3, and the unit is
                // unchanged, so only two events come back.
                Tipos(s.Enviar(new AlterarEventoAlarme(2, "A", 3, U.Bar)), typeof(NomeEventoAlarmeJaExiste), typeof(ValorPadraoEventoAlarmeAlterado));
                Tipos(s.Enviar(new AlterarEventoOcupacao(2, "O", U.Minuto)), typeof(NomeEventoOcupacaoJaExiste), typeof(UnidadeMedidaEventoOcupacaoAlterada));
                // Clearing a value that was set does produce a change event, with a null new
                // value.
                Assert.Null(s.Evento<ValorPadraoEventoAlarmeAlterado>(new AlterarValorPadraoEventoAlarme(1, null)).NovoValorPadrao);
                // The trailing space after Bar comes from the now-null default value of event 1.
                Assert.Equal(new[] { "A Bar ", "B Bar 3" }, s.Todos<EventoAlarme>().Select(e => $"{e.Nome.Valor} {e.UnidadeMedida} {e.ValorPadrao?.Valor}"));
                Assert.Equal(new[] { "O Hora", "P Minuto" }, s.Todos<EventoOcupacao>().Select(e => $"{e.Nome.Valor} {e.UnidadeMedida}"));
            }
        }

        [Fact]
        public void Cadastrar_renomear_e_descadastrar_tipo_evento_alarme()
        {
            using (var s = new Sistema())
            {
                var c = s.Evento<TipoEventoAlarmeCadastrado>(new CadastrarTipoEventoAlarme("Motor"));
                Assert.Equal((1, "Motor"), (c.Identidade, c.Nome));
                s.Evento<TipoEventoAlarmeCadastrado>(new CadastrarTipoEventoAlarmeComIdentidade(5, "Freio"));
                s.Evento<NomeTipoEventoAlarmeAlterado>(new AlterarNomeTipoEventoAlarme(5, "Freios"));
                Assert.Equal(new[] { "Motor", "Freios" }, s.Todos<TipoEventoAlarme>().Select(t => t.Nome.Valor));
                // This event is the first, identity 1, and points to type 5, which blocks removal
                // of that type.
                s.Enviar(new CadastrarEventoAlarme("Falha", U.Unidade, null, 5));
                s.Evento<NaoPermitidoDescadastrarTipoEventoAlarmeComSubordinados>(new DescadastrarTipoEventoAlarme(5));
                // Removing that only event clears the link, so the type can now be removed.
                s.Enviar(new DescadastrarEventoAlarme(1));
                s.Evento<TipoEventoAlarmeDescadastrado>(new DescadastrarTipoEventoAlarme(5));
                s.Evento<TipoEventoAlarmeNaoEncontrado>(new AlterarNomeTipoEventoAlarme(5, "X"));
            }
        }

        [Fact]
        public void Cadastrar_renomear_e_descadastrar_tipo_evento_gasto()
        {
            using (var s = new Sistema())
            {
                Assert.Equal("Combustivel", s.Evento<TipoEventoGastoCadastrado>(new CadastrarTipoEventoGasto("Combustivel")).Nome);
                s.Evento<TipoEventoGastoCadastrado>(new CadastrarTipoEventoGastoComIdentidade(5, "Pecas"));
                s.Evento<NomeTipoEventoGastoAlterado>(new AlterarNomeTipoEventoGasto(5, "Pecas novas"));
                Assert.Equal(new[] { "Combustivel", "Pecas novas" }, s.Todos<TipoEventoGasto>().Select(t => t.Nome.Valor));
                // Registering an event under type 5 blocks the type's removal until that event
                // goes.
                s.Enviar(new CadastrarEventoGasto("Pneu", U.Unidade, null, 5));
                s.Evento<NaoPermitidoDescadastrarTipoEventoGastoComSubordinados>(new DescadastrarTipoEventoGasto(5));
                s.Enviar(new DescadastrarEventoGasto(1));
                s.Evento<TipoEventoGastoDescadastrado>(new DescadastrarTipoEventoGasto(5));
                // A second removal of type 5 answers not found.
                s.Evento<TipoEventoGastoNaoEncontrado>(new DescadastrarTipoEventoGasto(5));
            }
        }

        [Fact]
        public void Cadastrar_renomear_e_descadastrar_tipo_evento_manutencao()
        {
            using (var s = new Sistema())
            {
                Assert.Equal("Preventiva", s.Evento<TipoEventoManutencaoCadastrado>(new CadastrarTipoEventoManutencao("Preventiva")).Nome);
                s.Evento<TipoEventoManutencaoCadastrado>(new CadastrarTipoEventoManutencaoComIdentidade(5, "Corretiva"));
                s.Evento<NomeTipoEventoManutencaoAlterado>(new AlterarNomeTipoEventoManutencao(5, "Reparo"));
                Assert.Equal(new[] { "Preventiva", "Reparo" }, s.Todos<TipoEventoManutencao>().Select(t => t.Nome.Valor));
                // The event under type 5 must be removed before the type can be.
                s.Enviar(new CadastrarEventoManutencao("Solda", U.Hora, null, 5));
                s.Evento<NaoPermitidoDescadastrarTipoEventoManutencaoComSubordinados>(new DescadastrarTipoEventoManutencao(5));
                s.Enviar(new DescadastrarEventoManutencao(1));
                s.Evento<TipoEventoManutencaoDescadastrado>(new DescadastrarTipoEventoManutencao(5));
                s.Evento<TipoEventoManutencaoNaoEncontrado>(new AlterarNomeTipoEventoManutencao(5, "X"));
            }
        }

        [Fact]
        public void Cadastrar_renomear_e_descadastrar_tipo_evento_sensor()
        {
            using (var s = new Sistema())
            {
                Assert.Equal("Motor", s.Evento<TipoEventoSensorCadastrado>(new CadastrarTipoEventoSensor("Motor")).Nome);
                s.Evento<TipoEventoSensorCadastrado>(new CadastrarTipoEventoSensorComIdentidade(5, "Eletrica"));
                s.Evento<NomeTipoEventoSensorAlterado>(new AlterarNomeTipoEventoSensor(5, "Bateria"));
                Assert.Equal(new[] { "Motor", "Bateria" }, s.Todos<TipoEventoSensor>().Select(t => t.Nome.Valor));
                // Same blocking rule: type 5 can be removed only once its sensor event is gone.
                s.Enviar(new CadastrarEventoSensor("Tensao", U.Volt, null, 5));
                s.Evento<NaoPermitidoDescadastrarTipoEventoSensorComSubordinados>(new DescadastrarTipoEventoSensor(5));
                s.Enviar(new DescadastrarEventoSensor(1));
                s.Evento<TipoEventoSensorDescadastrado>(new DescadastrarTipoEventoSensor(5));
                s.Evento<TipoEventoSensorNaoEncontrado>(new AlterarNomeTipoEventoSensor(5, "X"));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_tipo_evento_ocupacao()
        {
            using (var s = new Sistema())
            {
                Assert.Equal(C.Produtiva, s.Evento<TipoEventoOcupacaoCadastrado>(new CadastrarTipoEventoOcupacao("Trabalho", C.Produtiva)).Classificacao);
                s.Evento<TipoEventoOcupacaoCadastrado>(new CadastrarTipoEventoOcupacaoComIdentidade(5, "Parada", C.Improdutiva));
                s.Evento<NomeTipoEventoOcupacaoAlterado>(new AlterarNomeTipoEventoOcupacao(5, "Espera"));
                s.Evento<ClassificacaoTipoEventoOcupacaoAlterada>(new AlterarClassificacaoTipoEventoOcupacao(5, C.Auxiliar));
                // Setting the same classification again returns an empty list.
                Assert.Empty(s.Enviar(new AlterarClassificacaoTipoEventoOcupacao(5, C.Auxiliar)));
                Assert.Equal(new[] { "Trabalho Produtiva", "Espera Auxiliar" }, s.Todos<TipoEventoOcupacao>().Select(t => $"{t.Nome.Valor} {t.Classificacao}"));
                // An occupation event under type 5 blocks the type's removal until it is gone.
                s.Enviar(new CadastrarEventoOcupacao("Almoco", U.Hora, 5));
                s.Evento<NaoPermitidoDescadastrarTipoEventoOcupacaoComSubordinados>(new DescadastrarTipoEventoOcupacao(5));
                s.Enviar(new DescadastrarEventoOcupacao(1));
                s.Evento<TipoEventoOcupacaoDescadastrado>(new DescadastrarTipoEventoOcupacao(5));
                // With the type removed, a classification change answers not found.
                s.Evento<TipoEventoOcupacaoNaoEncontrado>(new AlterarClassificacaoTipoEventoOcupacao(5, C.Manutencao));
            }
        }

        [Fact]
        public void Tipo_de_evento_rejeita_nome_ou_identidade_repetidos_desconhecidos_e_nome_igual()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarTipoEventoAlarme("A"));
                s.Enviar(new CadastrarTipoEventoAlarme("B"));
                // From here on, refusals, a same-name rename and not-found answers must all leave
                // this count as it is.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Equal("A", s.Evento<NomeTipoEventoAlarmeJaExiste>(new CadastrarTipoEventoAlarme("A")).Nome);
                Assert.Equal(2, s.Evento<IdentidadeTipoEventoAlarmeJaExiste>(new CadastrarTipoEventoAlarmeComIdentidade(2, "C")).Identidade);
                s.Evento<NomeTipoEventoAlarmeJaExiste>(new AlterarNomeTipoEventoAlarme(2, "A"));
                // Renaming to the current name is a no-op, not a clash with itself.
                Assert.Empty(s.Enviar(new AlterarNomeTipoEventoAlarme(2, "B")));
                s.Evento<TipoEventoAlarmeNaoEncontrado>(new AlterarNomeTipoEventoAlarme(9, "Z"));
                s.Evento<TipoEventoAlarmeNaoEncontrado>(new DescadastrarTipoEventoAlarme(9));
                Assert.Equal(saida, s.Armazem.SaidaSincronizacao.Count);
                // Only the two original types remain, with their names unchanged.
                Assert.Equal(new[] { "A", "B" }, s.Todos<TipoEventoAlarme>().Select(t => t.Nome.Valor));
            }
        }
    }
}
