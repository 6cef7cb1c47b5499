/*
 * Handles renaming a fleet. The fleet is restored and the new name is applied to the aggregate.
 * Only a real change goes on to the name uniqueness check, the synchronization session and a save
 * of fleet and session in one unit of work, which ends with NomeFrotaAlterado.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Frotas;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

internal sealed class CasoUsoAlterarNomeFrota : CommandHandler<AlterarNomeFrota>
{
    private readonly RepositorioFrota repositorioFrota;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoFrota comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoAlterarNomeFrota(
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

    public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeFrota request, CancellationToken cancellationToken)
    {
        Frota? frota = await this.repositorioFrota.Restaurar(new IdentidadeFrota(request.Identidade), cancellationToken).NoSync();

        if (frota == null)
            return Resultado.Evento(new FrotaNaoEncontrada(request.Identidade));

        // The raw request string is wrapped in NomeEntidade, and that same wrapped value is used
        // for the aggregate change and for the uniqueness lookup.
        var nomeEntidade = new NomeEntidade(request.NovoNome);
        DomainEventCollection eventos = frota.AlterarNome(nomeEntidade);

        // This check comes before the uniqueness lookup, so when the aggregate reports no change
        // the call returns no events without querying for the name.
        if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            return Resultado.NenhumEvento;

        // The aggregate has already been renamed in memory at this point. Returning here leaves it
        // unsaved, so the conflict has no persistent effect.
        if (await this.repositorioFrota.NomeExiste(nomeEntidade, cancellationToken).NoSync())
            return Resultado.Evento(new NomeFrotaJaExiste(nomeEntidade.Valor));

        SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

        using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            // Commit is reached only after both the fleet and the sync session are saved through
            // the shared context.
            await this.repositorioFrota.Salvar(frota, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        return Resultado.Evento(new NomeFrotaAlterado(request.Identidade, request.NovoNome));
    }
}
