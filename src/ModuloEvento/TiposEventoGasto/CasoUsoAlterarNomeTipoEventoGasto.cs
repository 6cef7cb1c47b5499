/*
 * Handles a rename command for a TipoEventoGasto. It loads the aggregate by identity, asks the
 * aggregate to change its name, and then checks that no stored entry already uses the new name.
 * Each rejection is returned as an event rather than thrown: not found, or name already taken. A
 * request that changes nothing returns no events at all. When every check passes, synchronization
 * commands are prepared first, and the aggregate and the synchronization are then written through
 * one unit of work.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoGasto
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoGasto;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;

    internal sealed class CasoUsoAlterarNomeTipoEventoGasto : CommandHandler<AlterarNomeTipoEventoGasto>
    {
        private readonly RepositorioTipoEventoGasto repositorioTipoEventoGasto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTipoEventoGasto(RepositorioTipoEventoGasto repositorioTipoEventoGasto, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoGasto comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoEventoGasto = repositorioTipoEventoGasto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTipoEventoGasto request, CancellationToken cancellationToken)
        {
            // The raw identity from the request is wrapped before lookup. A null result means
            // nothing is stored under it, and the method stops before any write.
            var tipoEventoGasto = await repositorioTipoEventoGasto.Restaurar(new IdentidadeTipoEventoGasto(request.Identidade), cancellationToken).NoSync();
            if (tipoEventoGasto is null)
                return Resultado.Evento(new TipoEventoGastoNaoEncontrado(request.Identidade));

            var novoNome = new NomeEntidade(request.NovoNome);

            // The rename is applied to the in-memory aggregate before the uniqueness lookup. This
            // check runs first, so a request that changes nothing ends with no events and never
            // queries NomeExiste.
            var eventos = tipoEventoGasto.AlterarNome(novoNome);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // If the name is taken, the method returns here without calling Salvar, so the
            // in-memory rename is never stored.
            var nomeJaExiste = await repositorioTipoEventoGasto.NomeExiste(novoNome, cancellationToken).NoSync();
            if (nomeJaExiste)
                return Resultado.Evento(new NomeTipoEventoGastoJaExiste(novoNome.Valor));

            // Synchronization is prepared before the unit of work exists. Its Salvar must use the
            // same context as the aggregate so that both writes fall under the single Commit
            // below.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTipoEventoGasto.Salvar(tipoEventoGasto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit is reached only after both Salvar calls finish. If either throws, Commit
                // is skipped and the using block still disposes the unit of work.
                unitOfWork.Commit();
            }

            // The event echoes request.NovoNome as received, not the wrapped NomeEntidade value.
            return Resultado.Evento(new NomeTipoEventoGastoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
