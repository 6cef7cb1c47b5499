/*
 * Removes a person from the responsible list of an existing planning record. It follows the same
 * steps as adding: restore the record, confirm the person exists, and let the aggregate apply the
 * removal. It stops with no event when the aggregate reports that nothing changed. Otherwise the
 * record and its sync commands are saved in one unit of work and a removal event is returned.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Planejamentos
{
  using System.Collections.Generic;
  using System.Threading;
  using System.Threading.Tasks;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
  using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
  using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
  using Solribex.Domain.Application;
  using Solribex.Domain.Application.Messaging;
  using Solribex.Domain.Model;
  using Solribex.Dominio.Aplicacao;
  using Solribex.Dominio.Modelo;

  internal sealed class CasoUsoRemoverResponsavelPlanejamento :
    CommandHandler<RemoverResponsavelPlanejamento>
  {
    private readonly RepositorioPlanejamento repositorioPlanejamento;
    private readonly RepositorioPessoa repositorioPessoa;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoRemoverResponsavelPlanejamento(
      RepositorioPlanejamento repositorioPlanejamento,
      RepositorioPessoa repositorioPessoa,
      Sincronizador sincronizador,
      ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao,
      UnitOfWorkFactory unitOfWorkFactory)
    {
      this.repositorioPlanejamento = repositorioPlanejamento;
      this.repositorioPessoa = repositorioPessoa;
      this.sincronizador = sincronizador;
      this.comandosSincronizacao = comandosSincronizacao;
      this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelPlanejamento request, CancellationToken cancellationToken)
    {
      // The planning record is looked up first, so when both it and the person are missing, only
      // PlanejamentoNaoEncontrado is returned.
      var planejamento = await this.repositorioPlanejamento.Restaurar(new IdentidadePlanejamento(request.IdentidadePlanejamento), cancellationToken).NoSync();
      if (planejamento == null) return Resultado.Evento(new PlanejamentoNaoEncontrado(request.IdentidadePlanejamento));

      var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
      // The person must exist even to be removed. An unknown person identity returns
      // PessoaNaoEncontrada before the aggregate is touched.
      var pessoaExiste = await this.repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
      if (!pessoaExiste) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

      var eventos = planejamento.RemoverResponsavel(identidadePessoa);
      // A no-change signal from the aggregate ends the call before sync commands are built, so
      // nothing is written.
      if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

      // Sync commands are built from the request and initialized before the unit of work opens.
      var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
      using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
      {
        // Both saves use the same context. Commit is reached only when both succeed, and the using
        // block disposes the unit of work in every case.
        await unitOfWork.Begin().NoSync();
        await this.repositorioPlanejamento.Salvar(planejamento, unitOfWork.Context).NoSync();
        await sincronizacao.Salvar(unitOfWork.Context).NoSync();
        unitOfWork.Commit();
      }

      return Resultado.Evento(new ResponsavelPlanejamentoRemovido(request.IdentidadePlanejamento, request.IdentidadePessoa));
    }
  }
}
