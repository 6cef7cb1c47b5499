/*
 * Deletes a vehicle checklist only when nothing else refers to it. Handle restores the aggregate,
 * asks the bus for a reference total, and removes the record inside a unit of work when that total
 * is zero. A missing checklist or a positive total ends with a refusal event and no write.
 */
#nullable enable
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsVeiculo;

internal sealed class CasoUsoDescadastrarChecklistVeiculo : CommandHandler<DescadastrarChecklistVeiculo>
{
    /// <summary>
    /// Used only to send the reference-count query; it plays no part in the removal itself.
    /// </summary>
    private readonly Bus bus;
    private readonly RepositorioChecklistVeiculo repositorioChecklistVeiculo;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoDescadastrarChecklistVeiculo(
        Bus bus,
        RepositorioChecklistVeiculo repositorioChecklistVeiculo,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.bus = bus;
        this.repositorioChecklistVeiculo = repositorioChecklistVeiculo;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(DescadastrarChecklistVeiculo request, CancellationToken cancellationToken)
    {
        IdentidadeChecklistVeiculo identidade = new(request.Identidade);
        ChecklistVeiculo? checklistVeiculo = await repositorioChecklistVeiculo.Restaurar(identidade, cancellationToken).NoSync();

        // Restoring first also supplies the instance that Remover needs, and a missing checklist
        // returns before the bus is queried.
        if (checklistVeiculo is null) return Resultado.Evento(new ChecklistVeiculoNaoEncontrado(request.Identidade));

        SomaReferenciasChecklistVeiculo referenciasChecklistVeiculo = await CalcularReferenciasChecklistVeiculo(identidade, cancellationToken).NoSync();
        // For example, a Total of 2 returns
        // NaoPermitidoDescadastrarChecklistVeiculoComSubordinados, while a Total of 0 falls
        // through to the removal.
        if (referenciasChecklistVeiculo.Total > 0)
        {
            return Resultado.Evento(new NaoPermitidoDescadastrarChecklistVeiculoComSubordinados(identidade.Valor));
        }

        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioChecklistVeiculo.Remover(checklistVeiculo, unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        return Resultado.Evento(new ChecklistVeiculoDescadastrado(request.Identidade));
    }

    /// <summary>
    /// Sends ObterSomaReferenciasChecklistVeiculo with the raw identity value and hands back the
    /// bus task without awaiting it; the caller awaits it.
    /// </summary>
    private Task<SomaReferenciasChecklistVeiculo> CalcularReferenciasChecklistVeiculo(IdentidadeChecklistVeiculo identidade, CancellationToken cancellationToken)
    {
        return bus.Send(new ObterSomaReferenciasChecklistVeiculo(identidade.Valor), cancellationToken);
    }
}
