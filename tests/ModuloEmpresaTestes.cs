/*
 * Tests the company module: companies, work fronts and shifts are each registered, changed and
 * removed through commands on a Sistema instance, then checked against the events that come back
 * and the aggregates read from its store. Sistema.Evento<T> sends one command and hands back its
 * answer typed as T, while Enviar returns the full list of events, so composite commands can be
 * checked part by part. Several tests snapshot Armazem.SaidaSincronizacao.Count before a series of
 * no-op commands to show that only a real change adds to it. Base must run first wherever a person
 * or company 1 is referred to.
 */
using System.Collections.Immutable;
using System.IO;
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using SkiaSharp;
using Xunit;
using PP = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados.PermissaoPlanejamento;
using PV = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados.PermissaoVisualizacaoPlanejamento;
using Nivel = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Dados.NivelAcesso;

namespace Tests
{
    public class ModuloEmpresaTestes
    {
        /// <summary>
        /// Reads an aggregate back from the store by identity; the tests take a null result as
        /// proof that removal took effect. Fr and Tu do the same for fronts and shifts.
        /// </summary>
        private static Empresa Emp(Sistema s, int id) => (Empresa)s.Armazem.Ler(typeof(Empresa), new IdentidadeEmpresa(id));
        private static FrenteTrabalho Fr(Sistema s, int id) => (FrenteTrabalho)s.Armazem.Ler(typeof(FrenteTrabalho), new IdentidadeFrenteTrabalho(id));
        private static Turno Tu(Sistema s, int id) => (Turno)s.Armazem.Ler(typeof(Turno), new IdentidadeTurno(id));

        // A company 1 and a person 1 (role 1) in it.
        private static void Base(Sistema s)
        {
            s.Enviar(new CadastrarEmpresa("Agro", null, null, null));
            s.Enviar(new CadastrarCargo("Gerente"));
            s.Evento<PessoaCadastrada>(new CadastrarPessoa("Ana", 1, 1, Nivel.Gestor, "ana", "s"));
        }

        /// <summary>
        /// Builds PNG bytes for the image tests. A solid green bitmap compresses to a few bytes,
        /// while ruido fills each pixel with a random opaque colour, which keeps the encoded file
        /// large.
        /// </summary>
        private static ImmutableArray<byte> Png(int largura, int altura, bool ruido = false)
        {
            using (var bmp = new SKBitmap(largura, altura))
            {
                // A fixed seed makes the noisy image the same on every run, so its encoded size
                // stays the same from run to run.
                var r = new System.Random(1);
                for (var x = 0; x < largura; x++)
                    for (var y = 0; y < altura; y++)
                        bmp.SetPixel(x, y, ruido ? new SKColor((uint)r.Next() | 0xFF000000) : SKColors.Green);
                using (var dados = bmp.Encode(SKEncodedImageFormat.Png, 100))
                    return dados.ToArray().ToImmutableArray();
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_empresa()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // Base already created company 1, so this one gets identity 2.
                var e = s.Evento<EmpresaCadastrada>(new CadastrarEmpresa("Agro B", "Brasil", "SP", "Campinas"));
                Assert.Equal((2, "Agro B", "Brasil", "SP", "Campinas"), (e.Identidade, e.Nome, e.Pais, e.Estado, e.Cidade));
                // The ComIdentidade variant takes the identity from the caller instead of the next
                // number.
                Assert.Equal(7, s.Evento<EmpresaCadastrada>(new CadastrarEmpresaComIdentidade(7, "Agro C", null, null, null)).Identidade);
                Assert.Equal("Agro B2", s.Evento<NomeEmpresaAlterado>(new AlterarNomeEmpresa(2, "Agro B2")).Nome);
                Assert.Equal("MG", s.Evento<ContatoEmpresaAlterado>(new AlterarContatoEmpresa(2, "Brasil", "MG", "Uberaba")).Estado);
                // AlterarEmpresa answers with the name event first and the contact event second;
                // the indexes below depend on that order.
                var ev = s.Enviar(new AlterarEmpresa(7, "Agro C2", "Brasil", "GO", "Rio Verde"));
                Assert.IsType<NomeEmpresaAlterado>(ev[0]);
                Assert.Equal("Rio Verde", Assert.IsType<ContatoEmpresaAlterado>(ev[1]).Cidade);
                // Reads the aggregate to show the events were also applied to stored state, not
                // just reported.
                Assert.Equal(("Agro C2", "GO"), (Emp(s, 7).Nome.Valor, Emp(s, 7).Endereco.Estado));
                Assert.Equal("Uberaba", Emp(s, 2).Endereco.Cidade);
                s.Evento<ResponsavelEmpresaAdicionado>(new AdicionarResponsavelEmpresa(2, 1));
                Assert.Equal(1, Assert.Single(Emp(s, 2).Responsaveis).Valor);
                s.Evento<ResponsavelEmpresaRemovido>(new RemoverResponsavelEmpresa(2, 1));
                Assert.Empty(Emp(s, 2).Responsaveis);
                // After removal the store returns null, and any later command for identity 2
                // answers that the company was not found.
                Assert.Equal(2, s.Evento<EmpresaDescadastrada>(new DescadastrarEmpresa(2)).Identidade);
                Assert.Null(Emp(s, 2));
                Assert.Equal(2, s.Evento<EmpresaNaoEncontrada>(new AlterarNomeEmpresa(2, "X")).Identidade);
            }
        }

        [Fact]
        public void Empresa_recusa_duplicados_desconhecidos_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                Base(s);
                s.Enviar(new CadastrarEmpresa("Agro B", "Brasil", "SP", "Campinas"));
                // The name of company 1 is taken, so a second registration with it is refused and
                // the event carries the clashing name.
                Assert.Equal("Agro", s.Evento<NomeEmpresaJaExiste>(new CadastrarEmpresa("Agro", null, null, null)).Nome);
                Assert.Equal(2, s.Evento<EmpresaJaExiste>(new CadastrarEmpresaComIdentidade(2, "Nova", null, null, null)).Identidade);
                // Renaming onto another company's name is refused, and the stored name stays as it
                // was.
                Assert.Equal("Agro", s.Evento<NomeEmpresaJaExiste>(new AlterarNomeEmpresa(2, "Agro")).Nome);
                Assert.Equal("Agro B", Emp(s, 2).Nome.Valor);
                // From here, each command that changes nothing must return an empty list and leave
                // this count as it was; only the first real add should raise it, by one.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Empty(s.Enviar(new AlterarNomeEmpresa(2, "Agro B")));
                Assert.Empty(s.Enviar(new AlterarContatoEmpresa(2, "Brasil", "SP", "Campinas")));
                Assert.Empty(s.Enviar(new RemoverResponsavelEmpresa(2, 1)));
                s.Enviar(new AdicionarResponsavelEmpresa(2, 1));
                // Adding the same responsible a second time is a no-op, not an error.
                Assert.Empty(s.Enviar(new AdicionarResponsavelEmpresa(2, 1)));
                Assert.Equal(saida + 1, s.Armazem.SaidaSincronizacao.Count);
                // Each part of AlterarEmpresa answers on its own.
                var ev = s.Enviar(new AlterarEmpresa(2, "Agro", "Brasil", "RS", "Pelotas"));
                Assert.IsType<NomeEmpresaJaExiste>(ev[0]);
                Assert.Equal("RS", Assert.IsType<ContatoEmpresaAlterado>(ev[1]).Estado);
                // With company 9 unknown, both parts of AlterarEmpresa answer not found, giving
                // two events.
                Assert.Equal(2, s.Enviar(new AlterarEmpresa(9, "Z", null, null, null)).OfType<EmpresaNaoEncontrada>().Count());
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new AlterarContatoEmpresa(9, null, null, null)).Identidade);
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new AdicionarResponsavelEmpresa(9, 8)).Identidade);
                // Company 2 exists but person 8 does not, so the missing person is what gets
                // reported.
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelEmpresa(2, 8)).Identidade);
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelEmpresa(2, 8)).Identidade);
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new RemoverResponsavelEmpresa(9, 1)).Identidade);
                Assert.Equal(9, s.Evento<EmpresaNaoEncontrada>(new DescadastrarEmpresa(9)).Identidade);
                // Company 1 holds person 1; company 2 a shift.
                s.Evento<NaoPermitidoDescadastrarEmpresaComSubordinados>(new DescadastrarEmpresa(1));
                // Clears the responsible from company 2 first, so the shift added next is its only
                // link when removal is refused.
                s.Enviar(new RemoverResponsavelEmpresa(2, 1));
                s.Evento<TurnoCadastrado>(new CadastrarTurno("Manha", 2, 6, 14));
                s.Evento<NaoPermitidoDescadastrarEmpresaComSubordinados>(new DescadastrarEmpresa(2));
                Assert.NotNull(Emp(s, 2));
                // The shift just registered is the first, identity 1; once it is gone, company 2
                // can be removed.
                s.Evento<TurnoDescadastrado>(new DescadastrarTurno(1));
                s.Evento<EmpresaDescadastrada>(new DescadastrarEmpresa(2));
            }
        }

        [Fact]
        public void Imagem_da_empresa_e_verificada_gravada_e_apagada_com_a_empresa()
        {
            using (var s = new Sistema())
            {
                s.Enviar(new CadastrarEmpresa("Agro", null, null, null));
                // The image is expected under the instance's Pasta, in an empresa folder, named by
                // company identity.
                var arquivo = Path.Combine(s.Pasta, "empresa", "1.jpg");
                // 20x9 fails on height and 9x20 on width, so each side must be at least 10 pixels.
                Assert.Equal("A altura da imagem deve ter pelo menos 10 pixels.",
                    s.Evento<ImagemEmpresaInvalida>(new AlterarImagemEmpresa(1, Png(20, 9))).Motivo);
                Assert.Equal("A largura da imagem deve ter pelo menos 10 pixels.",
                    s.Evento<ImagemEmpresaInvalida>(new AlterarImagemEmpresa(1, Png(9, 20))).Motivo);
                // 1000x1000 noisy pixels encode to more than the size limit named in the message.
                Assert.Equal("O tamanho da imagem não pode passar de 2 MiB.",
                    s.Evento<ImagemEmpresaInvalida>(new AlterarImagemEmpresa(1, Png(1000, 1000, true))).Motivo);
                // None of the refused images may leave a file behind.
                Assert.False(File.Exists(arquivo));
                // Checks the company before the image, so even a valid 10x10 image gets not found
                // for company 5.
                Assert.Equal(5, s.Evento<EmpresaNaoEncontrada>(new AlterarImagemEmpresa(5, Png(10, 10))).Identidade);
                var png = Png(10, 12);
                var e = s.Evento<ImagemEmpresaAlterado>(new AlterarImagemEmpresa(1, png));
                // The event reports the decoded size and the byte count, and the stored file must
                // match the sent bytes exactly.
                Assert.Equal((10, 12, png.Length), (e.Largura, e.Altura, e.Tamanho));
                Assert.Equal(png, File.ReadAllBytes(arquivo));
                // An empty byte array means remove, and the file is deleted.
                s.Evento<ImagemEmpresaRemovida>(new AlterarImagemEmpresa(1, ImmutableArray<byte>.Empty));
                Assert.False(File.Exists(arquivo));
                s.Evento<ImagemEmpresaAlterado>(new AlterarImagemEmpresa(1, png));
                // Removing the company must also delete its image file.
                s.Evento<EmpresaDescadastrada>(new DescadastrarEmpresa(1));
                Assert.False(File.Exists(arquivo));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_frente_de_trabalho()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // No front existed yet, so this one gets identity 1.
                var e = s.Evento<FrenteTrabalhoCadastrada>(new CadastrarFrenteTrabalho("F1", PP.Permitida, PV.Negada));
                Assert.Equal((1, "F1", PP.Permitida, PV.Negada), (e.Identidade, e.Nome, e.PermissaoPlanejamento, e.PermissaoVisualizacaoPlanejamento));
                Assert.Equal(4, s.Evento<FrenteTrabalhoCadastrada>(new CadastrarFrenteTrabalhoComIdentidade(4, "F4", PP.Negada, PV.Negada)).Identidade);
                Assert.Equal("F1b", s.Evento<NomeFrenteTrabalhoAlterado>(new AlterarNomeFrenteTrabalho(1, "F1b")).Nome);
                s.Evento<PermissaoPlanejamentoFrenteTrabalhoAlterada>(new AlterarPermissaoPlanejamentoFrenteTrabalho(1, PP.Negada));
                s.Evento<PermissaoVisualizacaoPlanejamentoFrenteTrabalhoAlterada>(new AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho(1, PV.Permitida));
                s.Evento<ResponsavelFrenteTrabalhoAdicionado>(new AdicionarResponsavelFrenteTrabalho(1, 1));
                var f = Fr(s, 1);
                // The enums are compared by their ToString names to check that both permission
                // changes were stored.
                Assert.Equal(("F1b", "Negada", "Permitida", 1), (f.Nome.Valor, f.PermissaoPlanejamento.ToString(), f.PermissaoVisualizacaoPlanejamento.ToString(), f.Responsaveis.Single().Valor));
                s.Evento<ResponsavelFrenteTrabalhoRemovido>(new RemoverResponsavelFrenteTrabalho(1, 1));
                Assert.Empty(Fr(s, 1).Responsaveis);
                s.Evento<FrenteTrabalhoDescadastrada>(new DescadastrarFrenteTrabalho(1));
                // After removal the store returns null and commands for identity 1 answer not
                // found.
                Assert.Null(Fr(s, 1));
                Assert.Equal(1, s.Evento<FrenteTrabalhoNaoEncontrada>(new AlterarNomeFrenteTrabalho(1, "X")).Identidade);
            }
        }

        [Fact]
        public void Frente_de_trabalho_recusa_duplicados_desconhecidos_e_remocao_referenciada()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // These two fronts get identities 1 and 2, which the checks below rely on.
                s.Enviar(new CadastrarFrenteTrabalho("F1", PP.Permitida, PV.Negada));
                s.Enviar(new CadastrarFrenteTrabalho("F2", PP.Negada, PV.Negada));
                Assert.Equal("F1", s.Evento<NomeFrenteTrabalhoJaExiste>(new CadastrarFrenteTrabalho("F1", PP.Negada, PV.Negada)).Nome);
                // Identity 2 is taken by F2, so the explicit registration is refused.
                s.Evento<FrenteTrabalhoJaExiste>(new CadastrarFrenteTrabalhoComIdentidade(2, "F9", PP.Negada, PV.Negada));
                s.Evento<NomeFrenteTrabalhoJaExiste>(new AlterarNomeFrenteTrabalho(2, "F1"));
                // The refused rename left F2's name as it was.
                Assert.Equal("F2", Fr(s, 2).Nome.Valor);
                // Same no-op rule as for companies: every command below that changes nothing
                // returns an empty list, and only the one real add raises the count.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Empty(s.Enviar(new AlterarNomeFrenteTrabalho(1, "F1")));
                Assert.Empty(s.Enviar(new AlterarPermissaoPlanejamentoFrenteTrabalho(1, PP.Permitida)));
                Assert.Empty(s.Enviar(new AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho(1, PV.Negada)));
                Assert.Empty(s.Enviar(new RemoverResponsavelFrenteTrabalho(1, 1)));
                s.Enviar(new AdicionarResponsavelFrenteTrabalho(1, 1));
                Assert.Empty(s.Enviar(new AdicionarResponsavelFrenteTrabalho(1, 1)));
                Assert.Equal(saida + 1, s.Armazem.SaidaSincronizacao.Count);
                s.Evento<FrenteTrabalhoNaoEncontrada>(new AlterarPermissaoPlanejamentoFrenteTrabalho(9, PP.Negada));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho(9, PV.Negada));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new AdicionarResponsavelFrenteTrabalho(9, 1));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new RemoverResponsavelFrenteTrabalho(9, 1));
                s.Evento<FrenteTrabalhoNaoEncontrada>(new DescadastrarFrenteTrabalho(9));
                // Front 1 exists but person 8 does not, for both add and remove.
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelFrenteTrabalho(1, 8)).Identidade);
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelFrenteTrabalho(1, 8)).Identidade);
                // The device registered here is what makes front 2 refuse removal in the next
                // step.
                s.Enviar(new CadastrarDispositivo(1, "D", 2));
                s.Evento<NaoPermitidoDescadastrarFrenteTrabalhoComSubordinados>(new DescadastrarFrenteTrabalho(2));
                Assert.NotNull(Fr(s, 2));
            }
        }

        [Fact]
        public void Cadastrar_alterar_e_descadastrar_turno()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // Gives a second company, identity 2, for the reassociation below.
                s.Enviar(new CadastrarEmpresa("Agro B", null, null, null));
                // Hours go in as float; 14.5 is exact in binary, so the event's double value
                // compares equal to 14.5d.
                var e = s.Evento<TurnoCadastrado>(new CadastrarTurno("Manha", 1, 6, 14.5f));
                Assert.Equal((1, "Manha", 1, 6d, 14.5d), (e.Identidade, e.Nome, e.Empresa, e.HoraInicio, e.HoraFim));
                // A shift from 22 to 6, ending before it starts, is accepted.
                Assert.Equal(5, s.Evento<TurnoCadastrado>(new CadastrarTurnoComIdentidade(5, "Noite", 1, 22, 6)).Identidade);
                s.Evento<NomeTurnoAlterado>(new AlterarNomeTurno(1, "Matutino"));
                // 15.25 is also exact in binary, so the float comparison holds.
                Assert.Equal(15.25f, s.Evento<HorarioTurnoAlterado>(new AlterarHorarioTurno(1, 7, 15.25f)).HoraFim);
                s.Evento<EmpresaTurnoReassociada>(new ReassociarEmpresaTurno(1, 2));
                s.Evento<ResponsavelTurnoAdicionado>(new AdicionarResponsavelTurno(1, 1));
                var t = Tu(s, 1);
                // Inicio and Fim are stored as TimeSpan, so hours times 3,600,000 gives
                // milliseconds: 7 h is 25,200,000 and 15.25 h is 54,900,000.
                Assert.Equal(("Matutino", 2, 7 * 3600000d, 15.25 * 3600000d, 1), (t.Nome.Valor, t.Empresa.Valor, t.Inicio.TotalMilliseconds, t.Fim.TotalMilliseconds, t.Responsaveis.Single().Valor));
                s.Evento<ResponsavelTurnoRemovido>(new RemoverResponsavelTurno(1, 1));
                Assert.Empty(Tu(s, 1).Responsaveis);
                // AlterarTurno carries name, start, end and company, and answers with name, time
                // and company events in that order.
                var ev = s.Enviar(new AlterarTurno(5, "Vespertino", 13, 21, 2));
                Assert.Equal(new[] { typeof(NomeTurnoAlterado), typeof(HorarioTurnoAlterado), typeof(EmpresaTurnoReassociada) }, ev.Select(x => x.GetType()));
                Assert.Equal(("Vespertino", 2), (Tu(s, 5).Nome.Valor, Tu(s, 5).Empresa.Valor));
                s.Evento<TurnoDescadastrado>(new DescadastrarTurno(1));
                Assert.Null(Tu(s, 1));
                Assert.Equal(1, s.Evento<TurnoNaoEncontrado>(new AlterarNomeTurno(1, "X")).Identidade);
            }
        }

        [Fact]
        public void Turno_recusa_duplicados_e_desconhecidos()
        {
            using (var s = new Sistema())
            {
                Base(s);
                // Both shifts belong to company 1, as identities 1 and 2.
                s.Enviar(new CadastrarTurno("Manha", 1, 6, 14));
                s.Enviar(new CadastrarTurno("Tarde", 1, 14, 22));
                // Only the name is in clash here; the different hours do not matter.
                s.Evento<NomeTurnoJaExiste>(new CadastrarTurno("Manha", 1, 1, 2));
                Assert.Equal(7, s.Evento<EmpresaNaoEncontrada>(new CadastrarTurno("Noite", 7, 22, 6)).Identidade);
                s.Evento<TurnoJaExiste>(new CadastrarTurnoComIdentidade(2, "Noite", 1, 22, 6));
                s.Evento<NomeTurnoJaExiste>(new AlterarNomeTurno(2, "Manha"));
                // Company 7 does not exist, so the reassociation is refused and shift 2 keeps
                // company 1, as the next check shows.
                Assert.Equal(7, s.Evento<EmpresaNaoEncontrada>(new ReassociarEmpresaTurno(2, 7)).Identidade);
                Assert.Equal(("Tarde", 1), (Tu(s, 2).Nome.Valor, Tu(s, 2).Empresa.Valor));
                // No-op rule again: same name, same hours, same company and a responsible not
                // present all return empty lists.
                var saida = s.Armazem.SaidaSincronizacao.Count;
                Assert.Empty(s.Enviar(new AlterarNomeTurno(2, "Tarde")));
                Assert.Empty(s.Enviar(new AlterarHorarioTurno(2, 14, 22)));
                Assert.Empty(s.Enviar(new ReassociarEmpresaTurno(2, 1)));
                Assert.Empty(s.Enviar(new RemoverResponsavelTurno(2, 1)));
                s.Enviar(new AdicionarResponsavelTurno(2, 1));
                Assert.Empty(s.Enviar(new AdicionarResponsavelTurno(2, 1)));
                Assert.Equal(saida + 1, s.Armazem.SaidaSincronizacao.Count);
                // Each part of AlterarTurno answers on its own.
                var ev = s.Enviar(new AlterarTurno(2, "Manha", 15, 23, 7));
                Assert.IsType<NomeTurnoJaExiste>(ev[0]);
                Assert.IsType<HorarioTurnoAlterado>(ev[1]);
                Assert.IsType<EmpresaNaoEncontrada>(ev[2]);
                // The new start of 15 h is stored as 54,000,000 ms.
                Assert.Equal(15 * 3600000d, Tu(s, 2).Inicio.TotalMilliseconds);
                // An unknown shift answers not found for each of the three parts.
                Assert.Equal(3, s.Enviar(new AlterarTurno(9, "X", 1, 2, 1)).OfType<TurnoNaoEncontrado>().Count());
                s.Evento<TurnoNaoEncontrado>(new AdicionarResponsavelTurno(9, 1));
                s.Evento<TurnoNaoEncontrado>(new RemoverResponsavelTurno(9, 1));
                s.Evento<TurnoNaoEncontrado>(new DescadastrarTurno(9));
                // Shift 2 exists but person 8 does not, for both add and remove.
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new AdicionarResponsavelTurno(2, 8)).Identidade);
                Assert.Equal(8, s.Evento<PessoaNaoEncontrada>(new RemoverResponsavelTurno(2, 8)).Identidade);
            }
        }
    }
}
