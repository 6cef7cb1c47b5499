/*
 * Handles DescadastrarTipoAtividade by removing a TipoAtividade only when the reference count
 * reported for it is zero. It restores the aggregate, then sends an
 * ObterSomaReferenciasTipoAtividade query over the bus, and refuses removal if the returned Total
 * is above zero. Otherwise it initializes synchronization commands and removes the aggregate
 * together with the synchronization record in one unit of work.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposAtividade;

internal sealed class CasoUsoDescadastrarTipoAtividade : CommandHandler<DescadastrarTipoAtividade>
{
    private readonly Bus bus;
    private readonly RepositorioTipoAtividade repositorioTipoAtividade;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoTipoAtividade comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoDescadastrarTipoAtividade(Bus bus,
                                            RepositorioTipoAtividade repositorioTipoAtividade,
                                            Sincronizador sincronizador,
                                            ProvedorComandosSincronizacaoTipoAtividade comandosSincronizacao,
                                            UnitOfWorkFactory unitOfWorkFactory)
    {
        this.bus = bus;
        this.repositorioTipoAtividade = repositorioTipoAtividade;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoAtividade request, CancellationToken cancellationToken)
    {
        var identidade = new IdentidadeTipoAtividade(request.Identidade);

        // The aggregate is restored rather than just checked for existence, because Remover needs
        // it. A null result means the identity is unknown.
        TipoAtividade tipoAtividade = await repositorioTipoAtividade.Restaurar(identidade, cancellationToken).NoSync();
        if (tipoAtividade == null)
            return Resultado.Evento(new TipoAtividadeNaoEncontrada(request.Identidade));

        // The reference count is fetched only after the type is confirmed to exist, so an unknown
        // identity reports TipoAtividadeNaoEncontrada rather than a reference result.
        SomaReferenciasTipoAtividade referenciasTipoAtividade = await CalcularReferenciasTipoAtividade(identidade, cancellationToken).NoSync();
        // Any positive Total blocks removal. For example, a Total of 1 returns
        // NaoPermitidoDescadastrarTipoAtividadeComSubordinados, while 0 continues to the delete.
        if (referenciasTipoAtividade.Total > 0)
        {
            return Resultado.Evento(new NaoPermitidoDescadastrarTipoAtividadeComSubordinados(identidade.Valor));
        }

        // Synchronization commands are initialized only once removal is allowed.
        var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

        // Remover and the synchronization Salvar run on the same context. Commit only runs if both
        // complete without throwing.
        using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            await repositorioTipoAtividade.Remover(tipoAtividade, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }
        return Resultado.Evento(new TipoAtividadeDescadastrada(request.Identidade));
    }

    /// <summary>
    /// Delegates the count to whatever handles ObterSomaReferenciasTipoAtividade on the bus,
    /// passing only the raw identity value. The task is returned directly rather than awaited here.
    /// </summary>
    private Task<SomaReferenciasTipoAtividade> CalcularReferenciasTipoAtividade(IdentidadeTipoAtividade identidade, CancellationToken cancellationToken)
    {
        return bus.Send(new ObterSomaReferenciasTipoAtividade(identidade.Valor),
                        cancellationToken);
    }
}
