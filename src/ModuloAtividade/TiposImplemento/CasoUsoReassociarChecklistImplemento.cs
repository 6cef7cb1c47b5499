/*
 * Links an implement type to a different checklist, or clears the link when the request carries no
 * new checklist. The handler restores the implement type and returns a not-found event when it is
 * missing. When a new checklist is given, it confirms that the checklist exists and otherwise
 * returns a checklist-not-found event. It then asks the aggregate to make the change, and if the
 * aggregate reports no change it returns no events and writes nothing. Otherwise it prepares
 * synchronization from the request, saves the aggregate and the synchronization record in one unit
 * of work, and commits.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplemento
{
    internal sealed class CasoUsoReassociarChecklistImplemento :
        CommandHandler<ReassociarChecklistImplemento>
    {
        private readonly RepositorioTipoImplemento repositorioTipoImplemento;
        private readonly RepositorioChecklistImplemento repositorioChecklistImplemento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarChecklistImplemento(
            RepositorioTipoImplemento repositorioTipoImplemento,
            RepositorioChecklistImplemento repositorioChecklistImplemento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoImplemento = repositorioTipoImplemento;
            this.repositorioChecklistImplemento = repositorioChecklistImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            ReassociarChecklistImplemento request,
            CancellationToken cancellationToken)
        {
            var tipoImplemento = await repositorioTipoImplemento
                .Restaurar(new IdentidadeTipoImplemento(request.Identidade), cancellationToken)
                .NoSync();

            if (tipoImplemento == null)
                return Resultado.Evento(new TipoImplementoNaoEncontrado(request.Identidade));

            // Null here means clearing the link, and it is passed to the aggregate unchanged
            // whenever the request has no new checklist.
            IdentidadeChecklistImplemento identidadeChecklistImplemento = null;
            // The existence check runs only when a checklist is named, so clearing the link never
            // touches the checklist repository.
            if (request.NovoChecklistImplemento != null)
            {
                identidadeChecklistImplemento = new IdentidadeChecklistImplemento(request.NovoChecklistImplemento.Value);
                var checklistImplementoFoiEncontrado = await repositorioChecklistImplemento
                    .Existe(identidadeChecklistImplemento, cancellationToken)
                    .NoSync();

                // An unknown checklist stops the command before the aggregate is changed, and the
                // event carries the requested checklist id.
                if (!checklistImplementoFoiEncontrado)
                    return Resultado.Evento(new ChecklistImplementoNaoEncontrado(request.NovoChecklistImplemento.Value));
            }

            // The aggregate decides whether anything changes; its events are used only to detect
            // the no-change marker and are not returned to the caller.
            var eventos = tipoImplemento.ReassociarChecklist(identidadeChecklistImplemento);

            // On no change the command ends with an empty result, before synchronization is
            // prepared or a unit of work is opened.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is prepared only once a real change has been confirmed.
            var sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                .NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The changed aggregate is saved in the same context as the synchronization
                // record, so one Commit finalizes both.
                await repositorioTipoImplemento.Salvar(tipoImplemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event repeats the request values, so its new checklist is null when the link was
            // cleared.
            return Resultado.Evento(
                new ChecklistImplementoReassociado(
                    request.Identidade,
                    request.NovoChecklistImplemento));
        }
    }
}
