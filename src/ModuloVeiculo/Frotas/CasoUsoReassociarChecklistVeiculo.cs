/*
 * Handles changing which vehicle checklist a fleet is linked to, where the new checklist is
 * optional. The fleet is restored, any checklist that is given must exist, and the change is
 * applied to the aggregate. Only a real change leads to a synchronization session and a save of
 * fleet and session in one unit of work, which ends with ChecklistVeiculoReassociado.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Frotas;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoChecklistVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

internal sealed class CasoUsoReassociarChecklistVeiculo : CommandHandler<ReassociarChecklistVeiculo>
{
    private readonly RepositorioFrota repositorioFrota;
    private readonly RepositorioChecklistVeiculo repositorioChecklistVeiculo;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoFrota comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoReassociarChecklistVeiculo(
        RepositorioFrota repositorioFrota,
        RepositorioChecklistVeiculo repositorioChecklistVeiculo,
        Sincronizador sincronizador,
        ProvedorComandosSincronizacaoFrota comandosSincronizacao,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioFrota = repositorioFrota;
        this.repositorioChecklistVeiculo = repositorioChecklistVeiculo;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(
        ReassociarChecklistVeiculo request,
        CancellationToken cancellationToken)
    {
        Frota? frota = await this.repositorioFrota.Restaurar(new IdentidadeFrota(request.Identidade), cancellationToken).NoSync();

        if (frota == null)
            return Resultado.Evento(new FrotaNaoEncontrada(request.Identidade));

        // Stays null when the request carries no checklist, and that null is passed to the
        // aggregate as the new checklist.
        IdentidadeChecklistVeiculo? identidadeChecklistVeiculo = null;

        if (request.NovoChecklistVeiculo.HasValue)
        {
            identidadeChecklistVeiculo = new IdentidadeChecklistVeiculo(request.NovoChecklistVeiculo.Value);
            // The existence check runs only when a checklist is supplied; a request without one
            // skips it.
            bool checklistVeiculoFoiEncontrado = await this.repositorioChecklistVeiculo.Existe(identidadeChecklistVeiculo, cancellationToken).NoSync();

            if (!checklistVeiculoFoiEncontrado)
                return Resultado.Evento(new ChecklistVeiculoNaoEncontrado(request.NovoChecklistVeiculo.Value));
        }

        // Runs after the checklist check, so the aggregate is never changed toward a checklist
        // that was not found.
        DomainEventCollection eventos = frota.ReassociarChecklist(identidadeChecklistVeiculo);

        // A no-change result returns no events, so nothing is synchronized or saved.
        if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            return Resultado.NenhumEvento;

        // The session is built from commands derived from the request and is prepared before the
        // unit of work is created.
        SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(
            this.comandosSincronizacao.CriarComandos(request),
            cancellationToken).NoSync();

        using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            // Fleet and session are written through the same context, and Commit follows only when
            // both saves finish.
            await this.repositorioFrota.Salvar(frota, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        // The event carries the requested checklist exactly as given, so it is null when none was
        // supplied.
        return Resultado.Evento(new ChecklistVeiculoReassociado(
            request.Identidade,
            request.NovoChecklistVeiculo));
    }
}
