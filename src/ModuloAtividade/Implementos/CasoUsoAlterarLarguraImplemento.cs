/*
 * Handles a command that changes an implement's width. It loads the implement, converts the
 * optional numeric width into a Metre value, and lets the aggregate decide whether anything
 * changed. Only on a change are the implement and a synchronization record built from the request
 * saved through one unit of work. The reply is a list of events: not-found, empty, or one
 * width-changed event.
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
using Solribex.Mathematics.Model.Dimensions.Length;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    internal sealed class CasoUsoAlterarLarguraImplemento : CommandHandler<AlterarLarguraImplemento>
    {
        private readonly RepositorioImplemento repositorioImplemento;
        
        private readonly Sincronizador sincronizador;
        
        /// <summary>
        /// Produces, from the request, the commands that Sincronizador.Inicializar turns into the
        /// synchronization record saved with the implement.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoImplemento comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarLarguraImplemento(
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
            AlterarLarguraImplemento request,
            CancellationToken cancellationToken)
        {
            var implemento = await this.repositorioImplemento.Restaurar(
                new IdentidadeImplemento(request.Identidade),
                cancellationToken).NoSync();

            // An unknown identity is answered with ImplementoNaoEncontrado, and no write happens.
            if (implemento == null)
                return Resultado.Evento(new ImplementoNaoEncontrado(request.Identidade));

            // Example: a Largura of 2.5 becomes new Metre(2.5), while an empty Largura becomes a
            // null Metre? that is handed to the aggregate unchanged.
            var larguraImplemento = request.Largura.HasValue?new Metre(request.Largura.Value):(Metre?)null;

            var eventos = implemento.AlterarLargura(larguraImplemento);

            // The aggregate's events are inspected only for this marker. When it is present,
            // synchronization is not initialized and nothing is persisted.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // This runs before the unit of work exists, so only the save of the synchronization
            // record is grouped with the implement's save.
            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request),cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                // Both writes share unitOfWork.Context, and Commit runs only if both awaited saves
                // finish without throwing.
                await unitOfWork.Begin().NoSync();
                await this.repositorioImplemento.Salvar(implemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the request's raw Largura value, not the Metre built above.
            return Resultado.Evento(new LarguraImplementoAlterada(request.Identidade, request.Largura));
        }
    }
}
