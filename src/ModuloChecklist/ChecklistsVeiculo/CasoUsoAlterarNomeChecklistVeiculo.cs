/*
 * Renames a vehicle checklist by restoring it, asking the aggregate to take the new name, and
 * saving it only if something changed and no other record holds that name. Every exit path returns
 * an event list: not found, no events, name already taken, or renamed.
 */
#nullable enable
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsVeiculo;

internal sealed class CasoUsoAlterarNomeChecklistVeiculo : CommandHandler<AlterarNomeChecklistVeiculo>
{
    private readonly RepositorioChecklistVeiculo repositorioChecklistVeiculo;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoAlterarNomeChecklistVeiculo(
        RepositorioChecklistVeiculo repositorioChecklistVeiculo,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioChecklistVeiculo = repositorioChecklistVeiculo;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeChecklistVeiculo request, CancellationToken cancellationToken)
    {
        ChecklistVeiculo? checklistVeiculo = await repositorioChecklistVeiculo.Restaurar(new IdentidadeChecklistVeiculo(request.Identidade), cancellationToken).NoSync();
        // A missing checklist ends the command here with ChecklistVeiculoNaoEncontrado, before any
        // name is built or checked.
        if (checklistVeiculo is null)
            return Resultado.Evento(new ChecklistVeiculoNaoEncontrado(request.Identidade));

        NomeEntidade nomeEntidade = new(request.NovoNome);

        DomainEventCollection eventos = checklistVeiculo.AlterarNome(nomeEntidade);

        // When the aggregate answers with NenhumaAlteracaoFoiRealizada, the caller gets an empty
        // result and the duplicate-name query below is never issued.
        if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

        if (await repositorioChecklistVeiculo.NomeExiste(nomeEntidade, cancellationToken).NoSync())
            return Resultado.Evento(new NomeChecklistVeiculoJaExiste(nomeEntidade.Valor));

        // Only this block writes: Begin opens the work, Salvar uses its Context, and Commit runs
        // only if Salvar completes without throwing.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioChecklistVeiculo.Salvar(checklistVeiculo, unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        // The returned event carries request.NovoNome as received, while the duplicate-name event
        // above uses nomeEntidade.Valor.
        return Resultado.Evento(new NomeChecklistVeiculoAlterado(request.Identidade, request.NovoNome));
    }
}
