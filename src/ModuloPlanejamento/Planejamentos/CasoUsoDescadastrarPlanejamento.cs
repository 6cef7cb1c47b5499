/*
 * Removes a planning record unless other data still refers to it. The handler restores the record
 * and sends ObterSomaReferenciasPlanejamento over the bus to get a reference total. It refuses
 * removal when that total is positive. Otherwise it removes the record and saves the sync commands
 * in one unit of work before reporting the removal.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Planejamentos
{
  using System.Collections.Generic;
  using System.Threading;
  using System.Threading.Tasks;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Dados;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
  using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
  using Solribex.Domain.Application;
  using Solribex.Domain.Application.Messaging;
  using Solribex.Dominio.Aplicacao;

  internal sealed class CasoUsoDescadastrarPlanejamento :
    CommandHandler<DescadastrarPlanejamento>
  {
    /// <summary>
    /// Used only to send the reference-total query. This handler does not read the references
    /// itself.
    /// </summary>
    private readonly Bus bus;
    private readonly RepositorioPlanejamento repositorioPlanejamento;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoDescadastrarPlanejamento(
      Bus bus,
      RepositorioPlanejamento repositorioPlanejamento,
      Sincronizador sincronizador,
      ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao,
      UnitOfWorkFactory unitOfWorkFactory)
    {
      this.bus = bus;
      this.repositorioPlanejamento = repositorioPlanejamento;
      this.sincronizador = sincronizador;
      this.comandosSincronizacao = comandosSincronizacao;
      this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(DescadastrarPlanejamento request, CancellationToken cancellationToken)
    {
      var identidade = new IdentidadePlanejamento(request.Identidade);
      var planejamento = await this.repositorioPlanejamento.Restaurar(identidade, cancellationToken).NoSync();
      if (planejamento == null) return Resultado.Evento(new PlanejamentoNaoEncontrado(request.Identidade));

      // The reference total is taken only for a record that was found, so an unknown identity
      // reports not-found without sending the query.
      var referenciasPlanejamento = await this.CalcularReferenciasPlanejamento(identidade, cancellationToken).NoSync();
      // Any positive total blocks removal. For example, a total of 1 returns the refusal event and
      // nothing is written, while 0 lets the removal proceed.
      if (referenciasPlanejamento.Total > 0)
      {
        return Resultado.Evento(new NaoPermitidoDescadastrarPlanejamentoComSubordinados(identidade.Valor));
      }

      var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
      using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
      {
        await unitOfWork.Begin().NoSync();
        // The removal and the sync record share the unit of work's context, so Commit runs only
        // after both complete.
        await this.repositorioPlanejamento.Remover(planejamento, unitOfWork.Context).NoSync();
        await sincronizacao.Salvar(unitOfWork.Context).NoSync();
        unitOfWork.Commit();
      }

      return Resultado.Evento(new PlanejamentoDescadastrado(request.Identidade));
    }

    /// <summary>
    /// Returns the bus task without awaiting it, so the caller awaits the query's result.
    /// </summary>
    private Task<SomaReferenciasPlanejamento> CalcularReferenciasPlanejamento(IdentidadePlanejamento identidade, CancellationToken cancellationToken)
    {
      return this.bus.Send(new ObterSomaReferenciasPlanejamento(identidade.Valor), cancellationToken);
    }
  }
}
