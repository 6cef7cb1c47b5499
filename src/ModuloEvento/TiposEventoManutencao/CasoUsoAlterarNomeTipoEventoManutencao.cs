/*
 * Renames an existing maintenance event type in response to a rename command. Handle restores the
 * aggregate and lets it apply the new name. It stops early with a single result event when the
 * type is missing, when the name is unchanged, or when another type already holds the name. Only
 * after those checks does it open a synchronization session and, inside one unit of work, save the
 * aggregate and the session through the same context before committing.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoManutencao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using static System.Threading.Tasks.ThreadingExtensions;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoManutencao
{
    internal sealed class CasoUsoAlterarNomeTipoEventoManutencao : CommandHandler<AlterarNomeTipoEventoManutencao>
    {
        private readonly RepositorioTipoEventoManutencao repositorioTipoEventoManutencao;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoManutencao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTipoEventoManutencao(RepositorioTipoEventoManutencao repositorioTipoEventoManutencao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoManutencao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoEventoManutencao = repositorioTipoEventoManutencao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTipoEventoManutencao request, System.Threading.CancellationToken cancellationToken)
        {
            TipoEventoManutencao tipoEventoManutencao = await repositorioTipoEventoManutencao.Restaurar(new IdentidadeTipoEventoManutencao(request.Identidade), cancellationToken).NoSync();
            // A missing type yields a not-found event instead of an exception, so callers must
            // read the returned events to tell success from failure.
            if (tipoEventoManutencao == null)
                return Resultado.Evento(new TipoEventoManutencaoNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);

            DomainEventCollection eventos = tipoEventoManutencao.AlterarNome(nomeEntidade);

            // The aggregate reports an unchanged name through this event; returning no events here
            // also skips all persistence and synchronization.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Uniqueness is checked after the no-change test, so renaming a type to its current
            // name ends above with no events rather than here as a name conflict against itself.
            // The aggregate was already renamed in memory, but returning here saves nothing.
            if (await repositorioTipoEventoManutencao.NomeExiste(nomeEntidade, cancellationToken).NoSync())
                return Resultado.Evento(new NomeTipoEventoManutencaoJaExiste(nomeEntidade.Valor));

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTipoEventoManutencao.Salvar(tipoEventoManutencao, unitOfWork.Context).NoSync();

                // The session is saved through the same context as the aggregate, so both writes
                // fall under the one Commit, which runs only if both awaits complete without
                // throwing.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeTipoEventoManutencaoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
