/*
 * Adds a person as a responsible party on an existing service order. The handler restores the
 * order, confirms the person exists, and asks the aggregate to add them. A missing order or person
 * ends the call with a failure event, and an unchanged aggregate ends it with no event. Only when
 * something changed does it build sync commands from the request, save the order and those
 * commands in one unit of work, and report the addition.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
  using System.Collections.Generic;
  using System.Threading;
  using System.Threading.Tasks;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
  using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
  using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
  using Solribex.Domain.Application;
  using Solribex.Domain.Application.Messaging;
  using Solribex.Domain.Model;
  using Solribex.Dominio.Aplicacao;
  using Solribex.Dominio.Modelo;

  internal sealed class CasoUsoAdicionarResponsavelOrdemServico :
    CommandHandler<AdicionarResponsavelOrdemServico>
  {
    private readonly RepositorioOrdemServico repositorioOrdemServico;
    private readonly RepositorioPessoa repositorioPessoa;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoAdicionarResponsavelOrdemServico(
      RepositorioOrdemServico repositorioOrdemServico,
      RepositorioPessoa repositorioPessoa,
      Sincronizador sincronizador,
      ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao,
      UnitOfWorkFactory unitOfWorkFactory)
    {
      this.repositorioOrdemServico = repositorioOrdemServico;
      this.repositorioPessoa = repositorioPessoa;
      this.sincronizador = sincronizador;
      this.comandosSincronizacao = comandosSincronizacao;
      this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelOrdemServico request, CancellationToken cancellationToken)
    {
      // The order is checked before the person, so a request where both are missing reports only
      // the order.
      var ordemServico = await this.repositorioOrdemServico.Restaurar(new IdentidadeOrdemServico(request.Identidade), cancellationToken).NoSync();
      if (ordemServico == null) return Resultado.Evento(new OrdemServicoNaoEncontrada(request.Identidade));

      var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
      var pessoaExiste = await this.repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
      if (!pessoaExiste) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

      var eventos = ordemServico.AdicionarResponsavel(identidadePessoa);
      // The aggregate signals a no-op with this event. Returning here skips the sync setup and the
      // write, so repeating the same request changes nothing.
      if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

      // Sync commands are prepared before the unit of work opens, so that step stays outside it.
      var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
      using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
      {
        // The order and its sync record are saved through the same context, so Commit is reached
        // only after both writes finish. If either throws, the using block disposes the unit of
        // work without committing.
        await unitOfWork.Begin().NoSync();
        await this.repositorioOrdemServico.Salvar(ordemServico, unitOfWork.Context).NoSync();
        await sincronizacao.Salvar(unitOfWork.Context).NoSync();
        unitOfWork.Commit();
      }

      return Resultado.Evento(new ResponsavelOrdemServicoAdicionado(request.Identidade, request.IdentidadePessoa));
    }
  }
}
