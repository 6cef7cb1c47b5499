/*
 * Handles the command that adds a person as responsible for a fleet. The fleet is restored and the
 * person's existence is checked before the aggregate is changed, so a missing fleet or person ends
 * with a single error event and nothing is written. When the aggregate reports a real change, a
 * synchronization session is prepared from the request. The fleet and that session are then saved
 * in one unit of work before the success event is returned.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Frotas;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

internal sealed class CasoUsoAdicionarResponsavelFrota : CommandHandler<AdicionarResponsavelFrota>
{
    private readonly RepositorioFrota repositorioFrota;
    private readonly RepositorioPessoa repositorioPessoa;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoFrota comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoAdicionarResponsavelFrota(
        RepositorioFrota repositorioFrota,
        RepositorioPessoa repositorioPessoa,
        Sincronizador sincronizador,
        ProvedorComandosSincronizacaoFrota comandosSincronizacao,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.repositorioFrota = repositorioFrota;
        this.repositorioPessoa = repositorioPessoa;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(
        AdicionarResponsavelFrota request,
        CancellationToken cancellationToken)
    {
        Frota? frota = await this.repositorioFrota.Restaurar(new IdentidadeFrota(request.IdentidadeFrota), cancellationToken).NoSync();

        if (frota == null)
            return Resultado.Evento(new FrotaNaoEncontrada(request.IdentidadeFrota));

        var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
        // Only existence is queried here; the person aggregate itself is not loaded or changed.
        bool pessoaExiste = await this.repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

        if (!pessoaExiste)
            return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

        // The change is applied to the in-memory aggregate. Its returned events are only checked
        // for the no-change marker and are not forwarded to the caller.
        DomainEventCollection eventos = frota.AdicionarResponsavel(identidadePessoa);

        // A no-change result returns an empty event list and skips both the sync session and the
        // save.
        if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            return Resultado.NenhumEvento;

        // The session is prepared before the unit of work is created, so this call runs outside
        // that unit of work.
        SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

        using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
        {
            // Fleet and session are saved through the same context, and Commit is reached only
            // after both saves complete.
            await unitOfWork.Begin().NoSync();
            await this.repositorioFrota.Salvar(frota, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        return Resultado.Evento(new ResponsavelFrotaAdicionado(
            request.IdentidadeFrota,
            request.IdentidadePessoa));
    }
}
