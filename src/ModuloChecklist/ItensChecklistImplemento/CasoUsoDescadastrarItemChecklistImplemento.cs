/*
 * Deletes a checklist implement item unless other records still reference it. The handler restores
 * the item by identity and gets a reference sum by sending a query over the bus. It removes the
 * item within a unit of work only when that sum's Total is not above zero. Each outcome, whether
 * not found, blocked by references or removed, comes back as a single event.
 */
#nullable enable
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistImplemento;

internal sealed class CasoUsoDescadastrarItemChecklistImplemento : CommandHandler<DescadastrarItemChecklistImplemento>
{
    private readonly Bus bus;
    private readonly RepositorioItemChecklistImplemento repositorioItemChecklistImplemento;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoDescadastrarItemChecklistImplemento(
        Bus bus,
        RepositorioItemChecklistImplemento repositorioItemChecklistImplemento,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.bus = bus;
        this.repositorioItemChecklistImplemento = repositorioItemChecklistImplemento;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(DescadastrarItemChecklistImplemento request, CancellationToken cancellationToken)
    {
        IdentidadeItemChecklistImplemento identidade = new(request.Identidade);
        ItemChecklistImplemento? itemChecklistImplemento = await repositorioItemChecklistImplemento.Restaurar(identidade, cancellationToken).NoSync();
        // A null restore ends the command with ItemChecklistImplementoNaoEncontrado, so an unknown
        // identity triggers no reference query and no write.
        if (itemChecklistImplemento is null) return Resultado.Evento(new ItemChecklistImplementoNaoEncontrado(request.Identidade));

        SomaReferenciasItemChecklistImplemento referenciasItemChecklistImplemento = await CalcularReferenciasItemChecklistImplemento(identidade, cancellationToken).NoSync();
        // The check is strictly greater than zero: a Total of 1 blocks removal with
        // NaoPermitidoDescadastrarItemChecklistImplementoComSubordinados, and a Total of 0 allows
        // it.
        if (referenciasItemChecklistImplemento.Total > 0)
        {
            return Resultado.Evento(new NaoPermitidoDescadastrarItemChecklistImplementoComSubordinados(identidade.Valor));
        }

        // Remover receives the restored instance and the unit of work's Context, so Begin has to
        // come first; Commit is reached only if Remover finishes.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioItemChecklistImplemento.Remover(itemChecklistImplemento, unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        return Resultado.Evento(new ItemChecklistImplementoDescadastrado(request.Identidade));
    }

    /// <summary>
    /// Wraps the identity value in ObterSomaReferenciasItemChecklistImplemento and returns the task
    /// from bus.Send directly for Handle to await.
    /// </summary>
    private Task<SomaReferenciasItemChecklistImplemento> CalcularReferenciasItemChecklistImplemento(IdentidadeItemChecklistImplemento identidade, CancellationToken cancellationToken)
    {
        return bus.Send(new ObterSomaReferenciasItemChecklistImplemento(identidade.Valor), cancellationToken);
    }
}
