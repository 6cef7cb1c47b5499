/*
 * Renames an existing implement checklist and reports each outcome as event messages rather than
 * exceptions. Handle restores the aggregate and lets it apply the new name. It stops early when
 * the checklist is missing, when the aggregate reports no change, or when the name is already
 * taken. Otherwise it saves inside a unit of work and returns a renamed event.
 */
#nullable enable
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsImplemento;

internal sealed class CasoUsoAlterarNomeChecklistImplemento : CommandHandler<AlterarNomeChecklistImplemento>
{
    private readonly RepositorioChecklistImplemento repositorioChecklistImplemento;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoAlterarNomeChecklistImplemento(
        RepositorioChecklistImplemento repositorioChecklistImplemento,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioChecklistImplemento = repositorioChecklistImplemento;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeChecklistImplemento request, CancellationToken cancellationToken)
    {
        // A null result means the checklist was not found; the command ends with
        // ChecklistImplementoNaoEncontrado and nothing is written.
        ChecklistImplemento? checklistImplemento = await repositorioChecklistImplemento.Restaurar(new IdentidadeChecklistImplemento(request.Identidade), cancellationToken).NoSync();
        if (checklistImplemento is null)
            return Resultado.Evento(new ChecklistImplementoNaoEncontrado(request.Identidade));

        NomeEntidade nomeEntidade = new(request.NovoNome);

        DomainEventCollection eventos = checklistImplemento.AlterarNome(nomeEntidade);

        // This runs before NomeExiste, so a request that changes nothing returns NenhumEvento with
        // no duplicate lookup and no save.
        if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

        // The aggregate has already been renamed in memory at this point; returning here drops
        // that local instance without saving it.
        if (await repositorioChecklistImplemento.NomeExiste(nomeEntidade, cancellationToken).NoSync())
            return Resultado.Evento(new NomeChecklistImplementoJaExiste(nomeEntidade.Valor));

        // Begin must come before Salvar because the save uses the unit of work's Context; if
        // Salvar throws, Commit is skipped and the using block still disposes the unit of work.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioChecklistImplemento.Salvar(checklistImplemento, unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        return Resultado.Evento(new NomeChecklistImplementoAlterado(request.Identidade, request.NovoNome));
    }
}
