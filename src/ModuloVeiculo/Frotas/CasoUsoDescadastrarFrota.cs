/*
 * Handles removal of a fleet. The fleet is restored, then the reference total for it is obtained
 * through the bus. A fleet with any references is refused. Otherwise a synchronization session is
 * prepared, and the fleet removal and the session are saved in one unit of work before
 * FrotaDescadastrada is returned.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Frotas;

using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

internal sealed class CasoUsoDescadastrarFrota : CommandHandler<DescadastrarFrota>
{
    /// <summary>
    /// Used only to send the query that totals the references to a fleet.
    /// </summary>
    private readonly Bus bus;
    private readonly RepositorioFrota repositorioFrota;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoFrota comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoDescadastrarFrota(
        Bus bus,
        RepositorioFrota repositorioFrota,
        Sincronizador sincronizador,
        ProvedorComandosSincronizacaoFrota comandosSincronizacao,
        UnitOfWorkFactory unitOfWorkFactory)
    {
        this.bus = bus;
        this.repositorioFrota = repositorioFrota;
        this.sincronizador = sincronizador;
        this.comandosSincronizacao = comandosSincronizacao;
        this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(DescadastrarFrota request, CancellationToken cancellationToken)
    {
        var identidade = new IdentidadeFrota(request.Identidade);
        Frota? frota = await this.repositorioFrota.Restaurar(identidade, cancellationToken).NoSync();

        if (frota == null)
            return Resultado.Evento(new FrotaNaoEncontrada(request.Identidade));

        // The fleet is restored first, so a missing fleet is reported before the reference query
        // is sent.
        SomaReferenciasFrota referenciasFrota = await this.CalcularReferenciasFrota(identidade, cancellationToken).NoSync();

        // Any positive total blocks removal: a total of 2 returns
        // NaoPermitidoDescadastrarFrotaComSubordinados and nothing is written. Only a total of
        // zero or less continues.
        if (referenciasFrota.Total > 0)
        {
            return Resultado.Evento(new NaoPermitidoDescadastrarFrotaComSubordinados(identidade.Valor));
        }

        SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

        using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
        {
            await unitOfWork.Begin().NoSync();
            // Remover and the sync session share the context, and Commit follows only after both
            // complete.
            await this.repositorioFrota.Remover(frota, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();
        }

        return Resultado.Evento(new FrotaDescadastrada(request.Identidade));
    }

    private Task<SomaReferenciasFrota> CalcularReferenciasFrota(
        IdentidadeFrota identidade,
        CancellationToken cancellationToken)
    {
        // The query goes through the bus with the plain identity value, and its reply is returned
        // as the task result without further checks.
        return this.bus.Send(new ObterSomaReferenciasFrota(identidade.Valor), cancellationToken);
    }
}
