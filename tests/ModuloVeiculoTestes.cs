/*
 * Drives the vehicle module end to end by sending commands through a Sistema and checking the
 * events each one answers with, then reading the store to confirm what changed. Every fact starts
 * from Novo, so identities such as fleet 4 or vehicle 1 are the first ones handed out after that
 * seed. Evento demands exactly one event of the given type, while Enviar returns the whole list,
 * and an empty list is how a command that changes nothing shows. Ler and Tipos read back stored
 * records and the ordered event types, so assertions can check both state and the order in which a
 * combined command answers its parts.
 */
using System;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.RegistrosFrenteTrabalhoVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoRegistroFrenteTrabalhoVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Xunit;

namespace Tests
{
    public class ModuloVeiculoTestes
    {
        // Seed (company -1, fleets 1-3 "Posto e Oficina","Tratores","Colhedoras"), company 1, work fronts 1 and 2.
        private static Sistema Novo()
        {
            // Passing false keeps the constructor from sending its own InicializarDados(false), so
            // the seeded initialisation on the next line is the store's first one.
            var s = new Sistema(false);
            s.Enviar(new InicializarDados(true));
            // The extra company is the target of the reassociation steps, which move devices and
            // vehicles away from company -1.
            s.Evento<EmpresaCadastrada>(new CadastrarEmpresa("Outra", "Brasil", "SP", "Campinas"));
            // Both fronts allow planning and its viewing; any larger front number used later, such
            // as 6, 7, 8 or 9, is expected to answer FrenteTrabalhoNaoEncontrada.
            foreach (var n in new[] { "A", "B" })
                s.Evento<FrenteTrabalhoCadastrada>(new CadastrarFrenteTrabalho(n, PermissaoPlanejamento.Permitida, PermissaoVisualizacaoPlanejamento.Permitida));
            return s;
        }

        /// <summary>
        /// Single throws unless exactly one stored record of type T matches f, so every lookup also
        /// asserts the match is unique.
        /// </summary>
        private static T Ler<T>(Sistema s, Func<T, bool> f) => s.Armazem.Todos(typeof(T)).Cast<T>().Single(f);

        /// <summary>
        /// Keeps the runtime types in the order the command produced its events, so comparing
        /// arrays checks both which parts answered and in what order.
        /// </summary>
        private static Type[] Tipos(System.Collections.Generic.List<Solribex.Domain.Application.Messaging.EventMessage> e) => e.Select(x => x.GetType()).ToArray();

        /// <summary>
        /// Registers in company -1 and seeded fleet 3 with fixed make, model and behaviour figures;
        /// only the name and the optional front vary, and the facts read back model S780, width 9.5
        /// and TempoEntrarParada 60 from these arguments.
        /// </summary>
        private static CadastrarVeiculoCompleto Completo(string nome, int? frente) =>
            new CadastrarVeiculoCompleto(nome, -1, 3, frente, "JD", "S780", 400, 9.5f, 30, 5, 60, 10, 1.5f);

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_dispositivo()
        {
            using (var s = Novo())
            {
                // The first device gets identity 1 with the company and front it was registered
                // with; the next one, without a front, becomes device 2 and is the one altered
                // below.
                var e = s.Evento<DispositivoCadastrado>(new CadastrarDispositivo(-1, "Tablet 1", 1));
                Assert.Equal((1, -1, (int?)1), (e.Identidade, e.Empresa, e.FrenteTrabalho));
                s.Evento<DispositivoCadastrado>(new CadastrarDispositivo(-1, "Tablet 2", null));
                // A repeated name is refused whatever the front, answered by a single event.
                s.Evento<NomeDispositivoJaExiste>(new CadastrarDispositivo(-1, "Tablet 1", null));
                // Company 8 and front 8 were never created; the free name Tablet 3 keeps the name
                // check from answering first.
                s.Evento<EmpresaNaoEncontrada>(new CadastrarDispositivo(8, "Tablet 3", null));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new CadastrarDispositivo(-1, "Tablet 3", 8));

                s.Evento<NomeDispositivoJaExiste>(new AlterarNomeDispositivo(2, "Tablet 1"));
                // Renaming a device to the name it already has is no conflict with itself and
                // answers with no event at all.
                Assert.Empty(s.Enviar(new AlterarNomeDispositivo(2, "Tablet 2")));
                s.Evento<FrenteTrabalhoDispositivoAlterada>(new AlterarFrenteTrabalhoDispositivo(2, 2));
                // Repeating a change already in place answers an empty list; the same pattern
                // recurs throughout these facts.
                Assert.Empty(s.Enviar(new AlterarFrenteTrabalhoDispositivo(2, 2)));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new AlterarFrenteTrabalhoDispositivo(2, 6));
                // Device 2 now points at front 2, so removing that front is refused while the
                // device depends on it.
                s.Evento<NaoPermitidoDescadastrarFrenteTrabalhoComSubordinados>(new DescadastrarFrenteTrabalho(2));
                s.Evento<EmpresaDispositivoReassociada>(new ReassociarEmpresaDispositivo(2, 1));
                Assert.Empty(s.Enviar(new ReassociarEmpresaDispositivo(2, 1)));
                s.Evento<EmpresaNaoEncontrada>(new ReassociarEmpresaDispositivo(2, 6));
                s.Evento<DispositivoNaoEncontrado>(new ReassociarEmpresaDispositivo(6, 1));
                var d = Ler<Dispositivo>(s, x => x.Identidade.Valor == 2);
                // After all the refusals only the successful front and company changes are visible
                // on device 2.
                Assert.Equal((1, 2), (d.Empresa.Valor, d.FrenteTrabalho.Valor));

                // Once removed, both a second removal and a rename of device 1 answer
                // DispositivoNaoEncontrado.
                s.Evento<DispositivoDescadastrado>(new DescadastrarDispositivo(1));
                s.Evento<DispositivoNaoEncontrado>(new DescadastrarDispositivo(1));
                s.Evento<DispositivoNaoEncontrado>(new AlterarNomeDispositivo(1, "X"));
            }
        }

        [Fact]
        public void Alterar_dispositivo_responde_cada_parte()
        {
            using (var s = Novo())
            {
                // Device 1 starts as T1 in company -1 with front 1, device 2 as T2 with no front.
                s.Enviar(new CadastrarDispositivo(-1, "T1", 1));
                s.Enviar(new CadastrarDispositivo(-1, "T2", null));
                // One AlterarDispositivo carries name, company and front; each part that differs
                // yields its own event, here in the order name, company, front.
                Assert.Equal(new[] { typeof(NomeDispositivoAlterado), typeof(EmpresaDispositivoReassociada), typeof(FrenteTrabalhoDispositivoAlterada) },
                    Tipos(s.Enviar(new AlterarDispositivo(1, "TA", 1, null))));
                Assert.Empty(s.Enviar(new AlterarDispositivo(1, "TA", 1, null)));
                // The parts are checked independently: the clash with T2 and unknown company 7 are
                // each answered, yet the front change to 2 still applies.
                Assert.Equal(new[] { typeof(NomeDispositivoJaExiste), typeof(EmpresaNaoEncontrada), typeof(FrenteTrabalhoDispositivoAlterada) },
                    Tipos(s.Enviar(new AlterarDispositivo(1, "T2", 7, 2))));
                var d = Ler<Dispositivo>(s, x => x.Identidade.Valor == 1);
                // TA and company 1 survive from the first call and front 2 from the second, so the
                // refused parts changed nothing.
                Assert.Equal(("TA", 1, 2), (d.Nome.Valor, d.Empresa.Valor, d.FrenteTrabalho.Valor));
            }
        }

        [Fact]
        public void Cadastrar_alterar_responsaveis_checklist_e_descadastrar_frota()
        {
            using (var s = Novo())
            {
                // The cargo, person and checklist are prerequisites: Ana becomes person 1, a
                // future fleet manager, and Diario becomes checklist 1.
                s.Enviar(new CadastrarCargo("Cargo"));
                s.Evento<PessoaCadastrada>(new CadastrarPessoa("Ana", -1, 1, NivelAcesso.Operador, "ana", "Senha123!"));
                s.Enviar(new CadastrarChecklistVeiculo("Diario"));
                // Seeded fleets hold 1 to 3, so the new fleet gets 4; its second argument links
                // checklist 1, which is why removing that checklist is refused just after.
                Assert.Equal(4, s.Evento<FrotaCadastrada>(new CadastrarFrota("Caminhoes", 1)).Identidade);
                // The name collides with a seeded fleet, so duplicates are checked against seed
                // data too.
                s.Evento<NomeFrotaJaExiste>(new CadastrarFrota("Tratores"));
                s.Evento<NaoPermitidoDescadastrarChecklistVeiculoComSubordinados>(new DescadastrarChecklistVeiculo(1));

                s.Evento<NomeFrotaJaExiste>(new AlterarNomeFrota(4, "Colhedoras"));
                Assert.Empty(s.Enviar(new AlterarNomeFrota(4, "Caminhoes")));
                Assert.Equal("Carretas", s.Evento<NomeFrotaAlterado>(new AlterarNomeFrota(4, "Carretas")).NovoNome);
                s.Evento<FrotaNaoEncontrada>(new AlterarNomeFrota(40, "Z"));

                // Adding the same person twice answers nothing the second time, and Responsaveis
                // still holds one entry.
                s.Evento<ResponsavelFrotaAdicionado>(new AdicionarResponsavelFrota(4, 1));
                Assert.Empty(s.Enviar(new AdicionarResponsavelFrota(4, 1)));
                s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelFrota(4, 9));
                // While Ana is responsible for fleet 4 her removal is refused.
                s.Evento<NaoPermitidoDescadastrarPessoaComSubordinados>(new DescadastrarPessoa(1));
                Assert.Equal(1, Ler<Frota>(s, x => x.Identidade.Valor == 4).Responsaveis.Single().Valor);
                s.Evento<ResponsavelFrotaRemovido>(new RemoverResponsavelFrota(4, 1));
                Assert.Empty(s.Enviar(new RemoverResponsavelFrota(4, 1)));

                // Null clears the checklist; the event reports null as the new value, and
                // repeating it answers nothing.
                Assert.Null(s.Evento<ChecklistVeiculoReassociado>(new ReassociarChecklistVeiculo(4, null)).NovoChecklistVeiculo);
                Assert.Empty(s.Enviar(new ReassociarChecklistVeiculo(4, null)));
                s.Evento<ChecklistVeiculoNaoEncontrado>(new ReassociarChecklistVeiculo(4, 3));
                // Reading fleet 4 confirms the rename, the cleared checklist and the removed
                // responsible person all persisted.
                var f = Ler<Frota>(s, x => x.Identidade.Valor == 4);
                Assert.Equal("Carretas", f.Nome.Valor);
                Assert.Null(f.ChecklistVeiculo);
                Assert.Empty(f.Responsaveis);

                // A vehicle in fleet 4 blocks the fleet's removal; moving the vehicle to fleet 2
                // lifts the block.
                s.Evento<VeiculoCadastrado>(new CadastrarVeiculo("V", -1, 4));
                s.Evento<NaoPermitidoDescadastrarFrotaComSubordinados>(new DescadastrarFrota(4));
                s.Evento<FrotaVeiculoReassociada>(new ReassociarFrotaVeiculo(1, 2));
                s.Evento<FrotaDescadastrada>(new DescadastrarFrota(4));
                s.Evento<FrotaNaoEncontrada>(new DescadastrarFrota(4));
                // Only the three seeded fleets remain.
                Assert.Equal(3, s.Armazem.Todos(typeof(Frota)).Count);
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_veiculo()
        {
            using (var s = Novo())
            {
                // Vehicle 1 is Trator 1 in company -1 and seeded fleet 2, and the event echoes
                // those values.
                var e = s.Evento<VeiculoCadastrado>(new CadastrarVeiculo("Trator 1", -1, 2));
                Assert.Equal((1, "Trator 1", -1, 2), (e.Identidade, e.Nome, e.Empresa, e.Frota));
                s.Evento<VeiculoCadastrado>(new CadastrarVeiculo("Trator 2", -1, 2));
                // Each refusal is probed with one bad field at a time: a repeated name, company 9,
                // then fleet 9.
                s.Evento<NomeVeiculoJaExiste>(new CadastrarVeiculo("Trator 1", -1, 2));
                s.Evento<EmpresaNaoEncontrada>(new CadastrarVeiculo("Trator 3", 9, 2));
                s.Evento<FrotaNaoEncontrada>(new CadastrarVeiculo("Trator 3", -1, 9));

                s.Evento<NomeVeiculoJaExiste>(new AlterarNomeVeiculo(1, "Trator 2"));
                Assert.Empty(s.Enviar(new AlterarNomeVeiculo(1, "Trator 1")));
                s.Evento<NomeVeiculoAlterado>(new AlterarNomeVeiculo(1, "Trator A"));
                // The event carries the new make, model, power and width, the last two as float?
                // values.
                var c = s.Evento<CaracteristicasVeiculoAlterado>(new AlterarCaracteristicasVeiculo(1, "MF", "7724", 240, 3));
                Assert.Equal(("MF", "7724", (float?)240, (float?)3), (c.NovaMarca, c.NovoModelo, c.NovaPotencia, c.NovaLargura));
                Assert.Empty(s.Enviar(new AlterarCaracteristicasVeiculo(1, "MF", "7724", 240, 3)));
                // Telemetry and activity behaviours follow the same rule: a first change answers
                // one event, a repeat with equal values none.
                s.Evento<ComportamentoTelemetriaVeiculoAlterado>(new AlterarComportamentoTelemetriaVeiculo(1, 20, 2));
                Assert.Empty(s.Enviar(new AlterarComportamentoTelemetriaVeiculo(1, 20, 2)));
                s.Evento<ComportamentoAtividadeVeiculoAlterado>(new AlterarComportamentoAtividadeVeiculo(1, 30, 5, 0.5f));
                Assert.Empty(s.Enviar(new AlterarComportamentoAtividadeVeiculo(1, 30, 5, 0.5f)));
                // Moving vehicle 1 to company 1 makes that company a parent, so its removal is
                // refused.
                s.Evento<EmpresaVeiculoReassociada>(new ReassociarEmpresaVeiculo(1, 1));
                Assert.Empty(s.Enviar(new ReassociarEmpresaVeiculo(1, 1)));
                s.Evento<EmpresaNaoEncontrada>(new ReassociarEmpresaVeiculo(1, 55));
                s.Evento<NaoPermitidoDescadastrarEmpresaComSubordinados>(new DescadastrarEmpresa(1));
                s.Evento<FrotaVeiculoReassociada>(new ReassociarFrotaVeiculo(1, 3));
                Assert.Empty(s.Enviar(new ReassociarFrotaVeiculo(1, 3)));
                s.Evento<FrotaNaoEncontrada>(new ReassociarFrotaVeiculo(1, 44));
                // Vehicle 8 does not exist, so the reassociation fails on the vehicle even with
                // valid fleet 3.
                s.Evento<VeiculoNaoEncontrado>(new ReassociarFrotaVeiculo(8, 3));

                var v = Ler<Veiculo>(s, x => x.Identidade.Valor == 1);
                Assert.Equal(("Trator A", "MF", 1, 3), (v.Nome.Valor, v.Marca.Valor, v.Empresa.Valor, v.Frota.Valor));
                // 240 is the power, 20 the first telemetry argument and 0.5 the third activity
                // argument; each is nullable, hence the double Value.
                Assert.Equal((240f, 20f, 0.5f), (v.Potencia.Value.Value, v.IntervaloEnvioTelemetria.Value.Value, v.VelocidadeMinimaEntrarParada.Value.Value));

                s.Evento<VeiculoDescadastrado>(new DescadastrarVeiculo(1));
                s.Evento<VeiculoNaoEncontrado>(new DescadastrarVeiculo(1));
                // Only Trator 2 remains in the store.
                Assert.Equal("Trator 2", Assert.Single(s.Armazem.Todos(typeof(Veiculo)).Cast<Veiculo>()).Nome.Valor);
            }
        }

        [Fact]
        public void Cadastrar_veiculo_completo_responde_cada_parte()
        {
            using (var s = Novo())
            {
                // A full registration answers one event per part: registration, front,
                // characteristics, telemetry, activity.
                Assert.Equal(new[] { typeof(VeiculoCadastrado), typeof(FrenteTrabalhoVeiculoAlterada), typeof(CaracteristicasVeiculoAlterado),
                    typeof(ComportamentoTelemetriaVeiculoAlterado), typeof(ComportamentoAtividadeVeiculoAlterado) }, Tipos(s.Enviar(Completo("C1", 1))));
                var v = Assert.Single(s.Armazem.Todos(typeof(Veiculo)).Cast<Veiculo>());
                Assert.Equal(("C1", 1, "S780", 9.5f, 60f), (v.Nome.Valor, v.FrenteTrabalho.Valor, v.Modelo.Valor, v.Largura.Value.Value, v.TempoEntrarParada.Value.Value));
                // Setting the front during registration also writes one dated
                // RegistroFrenteTrabalhoVeiculo.
                Assert.Single(s.Armazem.Todos(typeof(RegistroFrenteTrabalhoVeiculo)));

                // A duplicate name stops the whole command: only the refusal comes back, none of
                // the other parts.
                s.Evento<NomeVeiculoJaExiste>(Completo("C1", 1));
                // An unknown work front is answered, and the other parts still apply.
                Assert.Equal(new[] { typeof(VeiculoCadastrado), typeof(FrenteTrabalhoNaoEncontrada), typeof(CaracteristicasVeiculoAlterado),
                    typeof(ComportamentoTelemetriaVeiculoAlterado), typeof(ComportamentoAtividadeVeiculoAlterado) }, Tipos(s.Enviar(Completo("C2", 9))));
                // With every optional part null, only VeiculoCadastrado is answered.
                s.Evento<VeiculoCadastrado>(new CadastrarVeiculoCompleto("C3", -1, 3, null, null, null, null, null, null, null, null, null, null));
                // C1, C2 and C3 were stored; the refused duplicate was not.
                Assert.Equal(3, s.Armazem.Todos(typeof(Veiculo)).Count);
            }
        }

        [Fact]
        public void Alterar_veiculo_responde_cada_parte()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarVeiculo("V1", -1, 2));
                s.Enviar(new CadastrarVeiculo("V2", -1, 2));
                // Changes name, fleet, characteristics, both behaviours, company and front in one
                // command; 15 is read back later as IntervaloEnvioTelemetria.
                var a = new AlterarVeiculo(1, "VA", 3, "CASE", "A8800", 350, 2.5f, 15, 3, 45, 8, 1, 1, 2);
                Assert.Equal(new[] { typeof(NomeVeiculoAlterado), typeof(FrotaVeiculoReassociada), typeof(CaracteristicasVeiculoAlterado),
                    typeof(ComportamentoTelemetriaVeiculoAlterado), typeof(ComportamentoAtividadeVeiculoAlterado), typeof(EmpresaVeiculoReassociada),
                    typeof(FrenteTrabalhoVeiculoAlterada) }, Tipos(s.Enviar(a)));
                Assert.Empty(s.Enviar(a));
                // Unchanged characteristics and behaviours answer nothing, the clash with V2,
                // fleet 9 and company 7 are refused, and front null is a real change that clears
                // front 2.
                Assert.Equal(new[] { typeof(NomeVeiculoJaExiste), typeof(FrotaNaoEncontrada), typeof(EmpresaNaoEncontrada), typeof(FrenteTrabalhoVeiculoAlterada) },
                    Tipos(s.Enviar(new AlterarVeiculo(1, "V2", 9, "CASE", "A8800", 350, 2.5f, 15, 3, 45, 8, 1, 7, null))));
                var v = Ler<Veiculo>(s, x => x.Identidade.Valor == 1);
                Assert.Equal(("VA", 3, 1, "CASE", 15f), (v.Nome.Valor, v.Frota.Valor, v.Empresa.Valor, v.Marca.Valor, v.IntervaloEnvioTelemetria.Value.Value));
                Assert.Null(v.FrenteTrabalho);
                // An unknown vehicle yields a single event, so none of its parts is attempted.
                s.Evento<VeiculoNaoEncontrado>(new AlterarVeiculo(30, "X", 2, null, null, null, null, null, null, null, null, null, 1, null));
            }
        }

        [Fact]
        public void Alterar_frente_trabalho_veiculo_registra_historico_datado()
        {
            using (var s = Novo())
            {
                s.Enviar(new CadastrarVeiculo("V1", -1, 2));
                // Taken before the change so the record's date can be bounded between it and a
                // time read afterwards.
                var antes = DateTime.UtcNow;
                Assert.Equal(2, s.Evento<FrenteTrabalhoVeiculoAlterada>(new AlterarFrenteTrabalhoVeiculo(1, 2)).IdentidadeFrenteTrabalho);
                // Setting front 2 writes one history record whose identity holds front, vehicle
                // and date.
                var r = Assert.Single(s.Armazem.Todos(typeof(RegistroFrenteTrabalhoVeiculo)).Cast<RegistroFrenteTrabalhoVeiculo>()).Identidade;
                Assert.Equal((2, 1), (r.FrenteTrabalho.Valor, r.Veiculo.Valor));
                Assert.InRange(r.Data, antes, DateTime.UtcNow);
                // The same record is queued for synchronisation as a command carrying exactly the
                // stored values.
                var c = s.Armazem.SaidaSincronizacao.OfType<CadastrarRegistroFrenteTrabalhoVeiculo>().Single();
                Assert.Equal((r.Data, 2, 1), (c.Data, c.FrenteTrabalho, c.Veiculo));

                // Neither a no-op nor a refused change adds history, so the count stays at one.
                Assert.Empty(s.Enviar(new AlterarFrenteTrabalhoVeiculo(1, 2)));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new AlterarFrenteTrabalhoVeiculo(1, 7));
                s.Evento<VeiculoNaoEncontrado>(new AlterarFrenteTrabalhoVeiculo(8, 1));
                Assert.Single(s.Armazem.Todos(typeof(RegistroFrenteTrabalhoVeiculo)));

                // Clearing the front answers an event with null and updates the vehicle, but
                // writes no history record.
                Assert.Null(s.Evento<FrenteTrabalhoVeiculoAlterada>(new AlterarFrenteTrabalhoVeiculo(1, null)).IdentidadeFrenteTrabalho);
                // A predicate of true is enough because this fact stores only one vehicle.
                Assert.Null(Ler<Veiculo>(s, x => true).FrenteTrabalho);
                Assert.Single(s.Armazem.Todos(typeof(RegistroFrenteTrabalhoVeiculo)));

                // Setting front 1 adds a second record and keeps the one for front 2, so history
                // accumulates.
                s.Evento<FrenteTrabalhoVeiculoAlterada>(new AlterarFrenteTrabalhoVeiculo(1, 1));
                Assert.Equal(new[] { 1, 2 }, s.Armazem.Todos(typeof(RegistroFrenteTrabalhoVeiculo)).Cast<RegistroFrenteTrabalhoVeiculo>()
                    .Select(x => x.Identidade.FrenteTrabalho.Valor).OrderBy(x => x));
            }
        }
    }
}
