/*
 * Registers a new fleet from either of two commands: in one the repository creates the identity,
 * in the other the caller supplies it. Both run the name uniqueness check in PreValidacao and then
 * reach a private Handle. That method builds the aggregate, prepares a synchronization session and
 * adds the fleet and session in one unit of work. A duplicate name or an existing identity returns
 * an error event; otherwise the result is FrotaCadastrada.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Frotas;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

internal sealed class CasoUsoCadastrarFrota :
    CommandHandler<CadastrarFrota>,
    CommandHandler<CadastrarFrotaComIdentidade>
{
    private readonly RepositorioFrota repositorioFrota;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoFrota comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoCadastrarFrota(
        RepositorioFrota repositorioFrota,
        Sincronizador sincronizador,
        ProvedorComandosSincronizacaoFrota comandosSincronizacao,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioFrota = repositorioFrota;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(
        CadastrarFrota request,
        CancellationToken cancellationToken)
    {
        var atributos = new Atributos(request.Nome, request.ChecklistVeiculo);

        IEnumerable<EventMessage>? erros = await this.PreValidacao(atributos, cancellationToken).NoSync();

        if (erros != null)
            return erros;

        // The name check runs before this call, so a duplicate name returns without asking the
        // repository for a new identity.
        IdentidadeFrota identidade = await this.repositorioFrota.CriarNovaIdentidade(cancellationToken).NoSync();

        return await this.Handle(identidade, atributos, request, cancellationToken).NoSync();
    }

    public async Task<IEnumerable<EventMessage>> Handle(
        CadastrarFrotaComIdentidade request,
        CancellationToken cancellationToken)
    {
        var atributos = new Atributos(request.Nome, request.ChecklistVeiculo);

        IEnumerable<EventMessage>? erros = await this.PreValidacao(atributos, cancellationToken).NoSync();

        if (erros != null)
            return erros;

        var identidade = new IdentidadeFrota(request.Identidade);
        // A caller-supplied identity is rejected with FrotaJaExiste when a fleet with it is
        // already stored; the name check has already passed by this point.
        bool identidadeEncontrada = await this.repositorioFrota.Existe(identidade, cancellationToken).NoSync();

        if (identidadeEncontrada)
            return Resultado.Evento(new FrotaJaExiste(request.Identidade));

        // The CadastrarFrotaComIdentidade request is accepted here as a CadastrarFrota, so both
        // commands reach the same creation path.
        return await this.Handle(identidade, atributos, request, cancellationToken).NoSync();
    }

    /// <summary>
    /// Returns null when validation passes and the error events otherwise, so callers test for null
    /// rather than for an empty list.
    /// </summary>
    private async Task<IEnumerable<EventMessage>?> PreValidacao(
        Atributos atributos,
        CancellationToken cancellationToken)
    {
        bool nomeFoiEncontrado = await this.repositorioFrota.NomeExiste(atributos.Nome, cancellationToken).NoSync();

        if (nomeFoiEncontrado)
            return Resultado.Evento(new NomeFrotaJaExiste(atributos.Nome.Valor));

        return null;
    }

    private async Task<IEnumerable<EventMessage>> Handle(
        IdentidadeFrota identidade,
        Atributos atributos,
        CadastrarFrota request,
        CancellationToken cancellationToken)
    {
        var frota = new Frota(identidade, atributos.Nome, atributos.ChecklistVeiculo);

        // The identity value is passed separately because for CadastrarFrota it is created by the
        // repository rather than read from the request.
        SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

        using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            // Adicionar is used instead of Salvar because the fleet is new. Commit follows only
            // after the fleet and the sync session are both stored.
            await this.repositorioFrota.Adicionar(frota, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        return Resultado.Evento(new FrotaCadastrada(
            frota.Identidade.Valor,
            frota.Nome.Valor));
    }

    /// <summary>
    /// Holds the request's name and optional checklist already converted to domain values, so both
    /// public handlers share one conversion.
    /// </summary>
    private readonly struct Atributos
    {
        public readonly NomeEntidade Nome;
        public readonly IdentidadeChecklistVeiculo? ChecklistVeiculo;

        public Atributos(string nome, int? checklistVeiculo)
        {
            this.Nome = new NomeEntidade(nome);
            // A missing checklist number stays null instead of being wrapped. For example, null
            // gives null, and 7 gives an IdentidadeChecklistVeiculo built from 7.
            this.ChecklistVeiculo = checklistVeiculo.HasValue ? new IdentidadeChecklistVeiculo(checklistVeiculo.Value) : null;
        }
    }
}
