/*
 * Brings the stored data in line with the current version. With no stored version it creates every
 * repository's structure, optionally fills in initial data and then records the current version;
 * with a stored version it lets the version decide whether an update is due and, if so, migrates
 * from the old value to the new before saving. The result is an initialized event, an updated
 * event, or none.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVersionamento.AgregadoVersao;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento.Eventos;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVersionamento.Versionamento
{
    internal sealed class CasoUsoInicializarDados : CommandHandler<InicializarDados>
    {
        private readonly RepositorioVersao repositorioVersao;
        private readonly EstruturaDeDados estruturaDeDados;

        public CasoUsoInicializarDados(RepositorioVersao repositorioVersao, EstruturaDeDados estruturaDeDados)
        {
            this.repositorioVersao = repositorioVersao;
            this.estruturaDeDados = estruturaDeDados;
        }

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(InicializarDados request, CancellationToken cancellationToken)
        {
            var versao = await repositorioVersao.Restaurar(cancellationToken).NoSync();

            // No stored version means the data has not been set up yet.
            if (versao == null)
            {
                versao = new Versao(Versao.VersaoAtual);

                await estruturaDeDados.CriarEstrutura(cancellationToken).NoSync();

                if (request.PreencherComDados)
                    await estruturaDeDados.PreencherDadosIniciais(cancellationToken).NoSync();

                // The version is added only after structure and initial data are in place, so a
                // failure before this point leaves no version and the next call takes this branch
                // again.
                await repositorioVersao.Adicionar(versao, cancellationToken.ToWorkContext()).NoSync();

                return Resultado.Evento(new Eventos.DadosInicializados(versao.Valor.ToString()));
            }

            // The old value is captured before Atualizar so it can be passed to the migration
            // alongside versao.Valor as read after the update.
            var versaoAntiga = versao.Valor;
            var eventos = versao.Atualizar(Versao.VersaoAtual);

            // A version that is already current ends the command with no events, no migration and
            // no save.
            if (eventos.ContainsAnyOfType<Solribex.Dominio.Modelo.NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            await estruturaDeDados.MigrarDados(versaoAntiga, versao.Valor, cancellationToken).NoSync();

            // The new version is stored only once migration has run, so a failed migration is
            // tried again on the next start.
            await repositorioVersao.Salvar(versao, cancellationToken.ToWorkContext()).NoSync();

            return Resultado.Evento(new Eventos.DadosAtualizados(versao.Valor.ToString()));
        }
    }
}
