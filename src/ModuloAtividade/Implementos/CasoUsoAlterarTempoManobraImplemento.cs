/*
 * Handles a command that changes an implement's maneuver time. It loads the implement, converts
 * the optional numeric time into a Second value, and lets the aggregate decide whether anything
 * changed. Only on a change are the implement and a synchronization record built from the request
 * saved through one unit of work. The reply is a list of events: not-found, empty, or one
 * maneuver-time-changed event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Time;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    internal sealed class CasoUsoAlterarTempoManobraImplemento : CommandHandler<AlterarTempoManobraImplemento>
    {
        private readonly RepositorioImplemento repositorioImplemento;
        
        private readonly Sincronizador sincronizador;
        
        /// <summary>
        /// Produces the synchronization commands for this request, which Sincronizador.Inicializar
        /// turns into the record saved with the implement.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoImplemento comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarTempoManobraImplemento(
            RepositorioImplemento repositorioImplemento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioImplemento = repositorioImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarTempoManobraImplemento request,
            CancellationToken cancellationToken)
        {
            var implemento = await this.repositorioImplemento.Restaurar(
                new IdentidadeImplemento(request.Identidade),
                cancellationToken).NoSync();

            // An unknown identity yields ImplementoNaoEncontrado, and nothing is written.
            if (implemento == null)
                return Resultado.Evento(new ImplementoNaoEncontrado(request.Identidade));

            // Example: a TempoManobra of 12 becomes new Second(12), while an empty TempoManobra
            // becomes a null Second? that is passed on as is.
            var tempoManobraImplemento = request.TempoManobra.HasValue?new Second (request.TempoManobra.Value): (Second? )null;

            var eventos = implemento.AlterarTempoManobra(tempoManobraImplemento);

            // The aggregate's events matter here only for this marker. On no change,
            // synchronization is not initialized and nothing is saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The synchronization is set up before the unit of work is created, so only its save
            // is grouped with the implement's save.
            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request),cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                // Both saves use unitOfWork.Context, and Commit runs only if both finish without
                // throwing.
                await unitOfWork.Begin().NoSync();
                await this.repositorioImplemento.Salvar(implemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the raw request value, not the Second built above.
            return Resultado.Evento(new TempoManobraImplementoAlterado(request.Identidade, request.TempoManobra));
        }
    }
}
