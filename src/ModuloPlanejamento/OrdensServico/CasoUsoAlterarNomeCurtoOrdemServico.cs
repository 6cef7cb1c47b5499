/*
 * Changes or clears the short name of an existing service order. After restoring the order, the
 * handler lets the aggregate decide whether anything changed. It then rejects a new name that the
 * repository reports as already existing. Finally it saves the order together with its sync
 * commands in one unit of work.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
  using System.Collections.Generic;
  using System.Threading;
  using System.Threading.Tasks;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
  using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
  using Solribex.Domain.Application;
  using Solribex.Domain.Application.Messaging;
  using Solribex.Domain.Model;
  using Solribex.Dominio.Aplicacao;
  using Solribex.Dominio.Modelo;

  internal sealed class CasoUsoAlterarNomeCurtoOrdemServico :
    CommandHandler<AlterarNomeCurtoOrdemServico>
  {
    private readonly RepositorioOrdemServico repositorioOrdemServico;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoAlterarNomeCurtoOrdemServico(
      RepositorioOrdemServico repositorioOrdemServico,
      Sincronizador sincronizador,
      ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao,
      UnitOfWorkFactory unitOfWorkFactory)
    {
      this.repositorioOrdemServico = repositorioOrdemServico;
      this.sincronizador = sincronizador;
      this.comandosSincronizacao = comandosSincronizacao;
      this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeCurtoOrdemServico request, CancellationToken cancellationToken)
    {
      var ordemServico = await this.repositorioOrdemServico.Restaurar(new IdentidadeOrdemServico(request.Identidade), cancellationToken).NoSync();
      if (ordemServico == null) return Resultado.Evento(new OrdemServicoNaoEncontrada(request.Identidade));

      // A null new name stays null instead of being wrapped, so the aggregate receives null and
      // the uniqueness query below is skipped.
      var nomeCurtoEntidade = request.NovoNomeCurto == null ? null : new NomeCurtoEntidade(request.NovoNomeCurto);

      var eventos = ordemServico.AlterarNomeCurto(nomeCurtoEntidade);
      // The no-change check runs before the uniqueness query, so a request the aggregate sees as
      // unchanged returns without any repository lookup and with no event.
      if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

      // The && short-circuits on null, so clearing the name never calls NomeCurtoExiste. For a
      // non-null name, a match stops the change before anything is written.
      var alterarParaNomeCurtoQueJaExiste = nomeCurtoEntidade != null && await this.repositorioOrdemServico.NomeCurtoExiste(nomeCurtoEntidade, cancellationToken).NoSync();
      if (alterarParaNomeCurtoQueJaExiste) return Resultado.Evento(new NomeCurtoOrdemServicoJaExiste(nomeCurtoEntidade.Valor));

      var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
      // The order and its sync commands commit together, and Commit is skipped if either save
      // throws.
      using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
      {
        await unitOfWork.Begin().NoSync();
        await this.repositorioOrdemServico.Salvar(ordemServico, unitOfWork.Context).NoSync();
        await sincronizacao.Salvar(unitOfWork.Context).NoSync();
        unitOfWork.Commit();
      }

      return Resultado.Evento(new NomeCurtoOrdemServicoAlterado(request.Identidade, request.NovoNomeCurto));
    }
  }
}
