/*
 * Registers a new planning record under either a generated or a caller-supplied identity. Both
 * public handlers build the same Atributos, run the shared name check and settle on an identity.
 * They then hand off to one private Handle, which creates the Planejamento and saves it with its
 * sync commands in a single unit of work. The supplied-identity path also refuses an identity that
 * already exists.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Planejamentos
{
  using System.Collections.Generic;
  using System.Threading;
  using System.Threading.Tasks;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
  using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
  using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
  using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
  using Solribex.Domain.Application;
  using Solribex.Domain.Application.Messaging;
  using Solribex.Dominio.Aplicacao;
  using Solribex.Dominio.Modelo;

  internal sealed class CasoUsoCadastrarPlanejamento :
    CommandHandler<CadastrarPlanejamento>,
    CommandHandler<CadastrarPlanejamentoComIdentidade>
  {
    private readonly RepositorioPlanejamento repositorioPlanejamento;
    private readonly Sincronizador sincronizador;
    private readonly ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao;
    private readonly UnitOfWorkFactory unitOfWorkFactory;

    public CasoUsoCadastrarPlanejamento(
      RepositorioPlanejamento repositorioPlanejamento,
      Sincronizador sincronizador,
      ProvedorComandosSincronizacaoPlanejamento comandosSincronizacao,
      UnitOfWorkFactory unitOfWorkFactory)
    {
      this.repositorioPlanejamento = repositorioPlanejamento;
      this.sincronizador = sincronizador;
      this.comandosSincronizacao = comandosSincronizacao;
      this.unitOfWorkFactory = unitOfWorkFactory;
    }

    public async Task<IEnumerable<EventMessage>> Handle(CadastrarPlanejamento request, CancellationToken cancellationToken)
    {
      var atributos = new Atributos(request.Nome);
      // A non-null result is a ready failure event. Null means the name is free and the flow
      // continues.
      var erros = await this.PreValidacao(atributos, cancellationToken).NoSync();
      if (erros != null) return erros;

      // The identity is requested only after the name check passes, so a rejected request never
      // asks the repository for one.
      var identidade = await this.repositorioPlanejamento.CriarNovaIdentidade(cancellationToken).NoSync();
      return await this.Handle(identidade, atributos, request, cancellationToken).NoSync();
    }

    public async Task<IEnumerable<EventMessage>> Handle(CadastrarPlanejamentoComIdentidade request, CancellationToken cancellationToken)
    {
      var atributos = new Atributos(request.Nome);
      var erros = await this.PreValidacao(atributos, cancellationToken).NoSync();
      if (erros != null) return erros;

      // The caller's identity is checked only after the name check, so a request with both a taken
      // name and a taken identity reports the name.
      var identidade = new IdentidadePlanejamento(request.Identidade);
      var identidadeEncontrada = await this.repositorioPlanejamento.Existe(identidade, cancellationToken).NoSync();
      if (identidadeEncontrada) return Resultado.Evento(new PlanejamentoJaExiste(request.Identidade));

      // A CadastrarPlanejamentoComIdentidade is passed where a CadastrarPlanejamento is expected,
      // so it must be assignable to that type. Both paths therefore build sync commands through
      // the same CriarComandos overload.
      return await this.Handle(identidade, atributos, request, cancellationToken).NoSync();
    }

    /// <summary>
    /// Returns null, rather than an empty sequence, to mean no error, so callers test against null.
    /// </summary>
    private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
    {
      var nomeFoiEncontrado = await this.repositorioPlanejamento.NomeExiste(atributos.Nome, cancellationToken).NoSync();
      if (nomeFoiEncontrado) return Resultado.Evento(new NomePlanejamentoJaExiste(atributos.Nome.Valor));

      return null;
    }

    private async Task<IEnumerable<EventMessage>> Handle(IdentidadePlanejamento identidade, Atributos atributos, CadastrarPlanejamento request, CancellationToken cancellationToken)
    {
      var planejamento = new Planejamento(identidade, atributos.Nome);

      // The identity value is passed alongside the request, so the commands can be built with it
      // even when it was generated in this call.
      var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();
      using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
      {
        await unitOfWork.Begin().NoSync();
        await this.repositorioPlanejamento.Adicionar(planejamento, unitOfWork.Context).NoSync();
        await sincronizacao.Salvar(unitOfWork.Context).NoSync();
        unitOfWork.Commit();
      }

      return Resultado.Evento(new PlanejamentoCadastrado(planejamento.Identidade.Valor, planejamento.Nome.Valor));
    }

    /// <summary>
    /// Holds the NomeEntidade built once from the request name and shared by the validation and
    /// creation steps.
    /// </summary>
    private readonly struct Atributos
    {
      public readonly NomeEntidade Nome;

      public Atributos(string nome)
      {
        this.Nome = new NomeEntidade(nome);
      }
    }
  }
}
