/*
 * Checks versioning on a store the constructor left uninitialised: InicializarDados(true) answers
 * version 1.0 and seeds fleets and -1 records, and ObterVersao reports no version until an
 * initialisation has run.
 */
using System.Linq;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Xunit;
using DadosVersao = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento.Dados.Versao;

namespace Tests
{
    public class VersionamentoTestes
    {
        [Fact]
        public void InicializarDados_cria_e_semeia_um_armazem_novo_uma_vez()
        {
            using (var sistema = new Sistema(inicializar: false))
            {
                Assert.Equal("1.0", sistema.Evento<DadosInicializados>(new InicializarDados(true)).Versao);

                // The three fleets come back in seeded order, and company, fazenda, bloco and
                // talhao each hold one record with identity -1.
                Assert.Equal(new[] { "Posto e Oficina", "Tratores", "Colhedoras" },
                    sistema.Todos<Frota>().Select(f => f.Nome.Valor));
                Assert.Equal(-1, Assert.Single(sistema.Todos<Empresa>()).Identidade.Valor);
                Assert.Equal(-1, Assert.Single(sistema.Todos<Fazenda>()).Identidade.Valor);
                Assert.Equal(-1, Assert.Single(sistema.Todos<Bloco>()).Identidade.Valor);
                Assert.Equal(-1, Assert.Single(sistema.Todos<Talhao>()).Identidade.Valor);

                // A second initialisation answers no event and adds no fleet, so seeding happens
                // once per store.
                Assert.Empty(sistema.Enviar(new InicializarDados(true)));
                Assert.Equal(3, sistema.Todos<Frota>().Count);
            }
        }

        [Fact]
        public void ObterVersao_le_a_versao_gravada_e_nada_antes_dela()
        {
            using (var sistema = new Sistema(inicializar: false))
            {
                // Before initialisation the query still answers, with a null version.
                Assert.Null(sistema.Consultar<DadosVersao>(new ObterVersao()).Valor);

                // Initialising without seed is enough to record the version and its update time.
                sistema.Enviar(new InicializarDados(false));

                var versao = sistema.Consultar<DadosVersao>(new ObterVersao());
                Assert.Equal("1.0", versao.Valor);
                Assert.NotNull(versao.UltimaAtualizacao);
            }
        }
    }
}
