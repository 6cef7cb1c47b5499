/*
 * Handles a command that changes an implement's manufacturer. It loads the implement aggregate,
 * asks it to apply the new value and, only if the aggregate reports a change, persists it together
 * with a synchronization record built from the same request. The reply is always a list of events:
 * not-found, empty, or one manufacturer-changed event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    internal sealed class CasoUsoAlterarFabricanteImplemento : CommandHandler<AlterarFabricanteImplemento>
    {
        private readonly RepositorioImplemento repositorioImplemento;
        
        private readonly Sincronizador sincronizador;
        
        /// <summary>
        /// Turns the incoming request into the commands that Sincronizador.Inicializar wraps into a
        /// synchronization record, which is saved alongside the implement.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoImplemento comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarFabricanteImplemento(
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
            AlterarFabricanteImplemento request,
            CancellationToken cancellationToken)
        {
            var implemento = await this.repositorioImplemento.Restaurar(
                new IdentidadeImplemento(request.Identidade),
                cancellationToken).NoSync();

            // A missing implement is reported as an event rather than an exception, and nothing is
            // written.
            if (implemento == null)
                return Resultado.Evento(new ImplementoNaoEncontrado(request.Identidade));

            // A null Fabricante in the request is passed to the aggregate as null instead of being
            // wrapped in a Fabricante value.
            var fabricanteImplemento = request.Fabricante == null
                ? null
                : new Fabricante(request.Fabricante);

            var eventos = implemento.AlterarFabricante(fabricanteImplemento);

            // The aggregate's events are used only for this check. When it signals no change,
            // synchronization is never initialized and nothing is saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialized before the unit of work is created, so only its
            // Salvar call runs inside that unit of work.
            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request),cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                // The aggregate and the synchronization record go through the same
                // unitOfWork.Context, and Commit is reached only if both saves finish without
                // throwing.
                await unitOfWork.Begin().NoSync();
                await this.repositorioImplemento.Salvar(implemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The reply carries the raw request values, not the Fabricante built above.
            return Resultado.Evento(new FabricanteImplementoAlterado(request.Identidade, request.Fabricante));
        }
    }
}
