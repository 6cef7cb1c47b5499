/*
 * Registers a new vehicle checklist through two commands: in one the repository supplies the
 * identity, in the other the caller does. Both build Atributos from the name and run PreValidacao
 * first, which rejects a name already in use. The caller-supplied path also rejects an identity
 * that already exists. Both then reach the private Handle overload, which creates the aggregate,
 * adds it inside a unit of work and returns a registered event.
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
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsVeiculo;

internal sealed class CasoUsoCadastrarChecklistVeiculo : CommandHandler<CadastrarChecklistVeiculo>,
    CommandHandler<CadastrarChecklistVeiculoComIdentidade>
{
    private readonly RepositorioChecklistVeiculo repositorioChecklistVeiculo;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoCadastrarChecklistVeiculo(
        RepositorioChecklistVeiculo repositorioChecklistVeiculo,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioChecklistVeiculo = repositorioChecklistVeiculo;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(CadastrarChecklistVeiculo request, CancellationToken cancellationToken)
    {
        Atributos atributos = new(request.Nome);

        // A non-null result means validation failed and already holds the events to return; null
        // means the name is free.
        IEnumerable<EventMessage>? erros = await PreValidacao(atributos, cancellationToken).NoSync();
        if (erros is not null) return erros;

        // The identity is requested only after the name check passes, so a rejected command never
        // asks the repository for one.
        IdentidadeChecklistVeiculo identidade = await repositorioChecklistVeiculo.CriarNovaIdentidade(cancellationToken).NoSync();

        return await Handle(identidade, atributos, cancellationToken).NoSync();
    }

    public async Task<IEnumerable<EventMessage>> Handle(CadastrarChecklistVeiculoComIdentidade request, CancellationToken cancellationToken)
    {
        Atributos atributos = new(request.Nome);

        // The name is checked before the identity, so when both are taken the caller receives
        // NomeChecklistVeiculoJaExiste, not IdentidadeChecklistVeiculoJaExiste.
        IEnumerable<EventMessage>? erros = await PreValidacao(atributos, cancellationToken).NoSync();
        if (erros is not null) return erros;

        IdentidadeChecklistVeiculo identidade = new(request.Identidade);

        bool identidadeEncontrada = await repositorioChecklistVeiculo.Existe(identidade, cancellationToken).NoSync();

        if (identidadeEncontrada)
            return Resultado.Evento(new IdentidadeChecklistVeiculoJaExiste(request.Identidade));

        return await Handle(identidade, atributos, cancellationToken).NoSync();
    }

    private async Task<IEnumerable<EventMessage>?> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
    {
        bool nomeFoiEncontrado = await repositorioChecklistVeiculo
            .NomeExiste(atributos.Nome, cancellationToken).NoSync();

        if (nomeFoiEncontrado)
            return Resultado.Evento(new NomeChecklistVeiculoJaExiste(atributos.Nome.Valor));

        return null;
    }

    /// <summary>
    /// This is the shared final step of both commands. It does no validation of its own, so callers
    /// must check the name and identity first.
    /// </summary>
    private async Task<IEnumerable<EventMessage>> Handle(IdentidadeChecklistVeiculo identidade, Atributos atributos, CancellationToken cancellationToken)
    {
        ChecklistVeiculo checklistVeiculo = new(identidade, atributos.Nome);

        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioChecklistVeiculo.Adicionar(checklistVeiculo, unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }
        // The event is built from the aggregate's own Identidade and Nome values rather than from
        // the request.
        return Resultado.Evento(
            new ChecklistVeiculoCadastrado(
                checklistVeiculo.Identidade.Valor, checklistVeiculo.Nome.Valor));
    }

    /// <summary>
    /// Wraps the request name as a NomeEntidade once, so whatever its constructor enforces runs
    /// before any repository call, and the same instance feeds both PreValidacao and the aggregate.
    /// </summary>
    private readonly struct Atributos
    {
        public readonly NomeEntidade Nome;

        public Atributos(string nome)
        {
            Nome = new(nome);
        }
    }
}
