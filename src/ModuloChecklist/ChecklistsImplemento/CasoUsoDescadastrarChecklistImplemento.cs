/*
 * Removes an implement checklist only when nothing refers to it. The handler restores the
 * aggregate and asks the bus for a reference count through a query. It removes the checklist in a
 * unit of work only when that count is zero. Each outcome (not found, refused because of
 * references, or removed) is returned as an event message.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsImplemento
{
    internal sealed class CasoUsoDescadastrarChecklistImplemento : CommandHandler<DescadastrarChecklistImplemento>
    {
        private readonly Bus bus;
        private readonly RepositorioChecklistImplemento repositorioChecklistImplemento;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarChecklistImplemento(Bus bus,
            RepositorioChecklistImplemento repositorioChecklistImplemento,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioChecklistImplemento = repositorioChecklistImplemento;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        #region Interface Command

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarChecklistImplemento request,
            CancellationToken cancellationToken)
        {
            IdentidadeChecklistImplemento identidade = new IdentidadeChecklistImplemento(request.Identidade);

            ChecklistImplemento checklistImplemento = await repositorioChecklistImplemento.Restaurar(identidade,
                    cancellationToken)
                .NoSync();

            // A missing checklist ends the command before the reference query is sent.
            if (checklistImplemento == null)
                return Resultado.Evento(new ChecklistImplementoNaoEncontrado(request.Identidade));

            // The count is obtained before the unit of work opens and is not given its context, so
            // the query stays outside the removal transaction.
            SomaReferenciasChecklistImplemento referenciasChecklistImplemento = await CalcularReferenciasChecklistImplemento(
                    identidade: identidade,
                    cancellationToken: cancellationToken)
                .NoSync();

            // Any positive total blocks removal: a total of 0 proceeds to Remover, while a total
            // of 2 returns NaoPermitidoDescadastrarChecklistImplementoComSubordinados with the
            // checklist's identity value.
            if (referenciasChecklistImplemento.Total > 0)
            {
                return Resultado.Evento(
                    new NaoPermitidoDescadastrarChecklistImplementoComSubordinados(identidade: identidade.Valor));
            }

            // Remover runs in its own unit of work, and Commit is skipped if it throws.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin()
                    .NoSync();
                await repositorioChecklistImplemento.Remover(checklistImplemento, unitOfWork.Context)
                    .NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ChecklistImplementoDescadastrado(request.Identidade));
        }

        #endregion

        /// <summary>
        /// Sends ObterSomaReferenciasChecklistImplemento with the raw identity value and returns
        /// the bus task without awaiting it, leaving the await to the caller.
        /// </summary>
        private Task<SomaReferenciasChecklistImplemento> CalcularReferenciasChecklistImplemento(
            IdentidadeChecklistImplemento identidade, CancellationToken cancellationToken)
        {
            return bus.Send<SomaReferenciasChecklistImplemento>(
                query: new ObterSomaReferenciasChecklistImplemento(identidade.Valor),
                cancellationToken: cancellationToken);
        }
    }
}
