/*
 * Registers a new vehicle, either under an identity the repository generates or under one supplied
 * by the caller. Both public Handle methods wrap the request's raw company, fleet and name values
 * in Atributos and run PreValidacao. They then hand off to the private Handle, which builds the
 * vehicle, prepares synchronization commands for its identity, and adds both in one unit of work.
 * The caller-supplied path also rejects an identity that is already in use.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Domain.Application;

using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
	internal sealed class CasoUsoCadastrarVeiculo
		: CommandHandler<CadastrarVeiculo>,
		  CommandHandler<CadastrarVeiculoComIdentidade>
	{
		private readonly RepositorioVeiculo repositorioVeiculo;
		private readonly RepositorioEmpresa repositorioEmpresa;
		private readonly RepositorioFrota repositorioFrota;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoCadastrarVeiculo
		(
			RepositorioVeiculo repositorioVeiculo,
			RepositorioEmpresa repositorioEmpresa,
			RepositorioFrota repositorioFrota,
			Sincronizador sincronizador,
			ProvedorComandosSincronizacaoVeiculo comandosSincronizacao,
			UnitOfWorkFactory unitOfWorkFactory
		)
		{
			this.repositorioVeiculo = repositorioVeiculo;
			this.repositorioEmpresa = repositorioEmpresa;
			this.repositorioFrota = repositorioFrota;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(CadastrarVeiculo request, CancellationToken cancellationToken)
		{
			Atributos atributos = new Atributos(request.Empresa, request.Frota, request.Nome);

			// A null result means every check passed; any other value is the single error event to
			// return.
			IEnumerable<EventMessage> erros = await this.PreValidacao(atributos, cancellationToken).NoSync();

			if (erros != null)
				return erros;

			// A new identity is requested only after validation succeeds, so rejected requests
			// never ask the repository for one.
			IdentidadeVeiculo identidade = await this.repositorioVeiculo.CriarNovaIdentidade(cancellationToken).NoSync();

			return await this.Handle(identidade, atributos, request, cancellationToken).NoSync();
		}

		public async Task<IEnumerable<EventMessage>> Handle(CadastrarVeiculoComIdentidade request, CancellationToken cancellationToken)
		{
			Atributos atributos = new Atributos(request.Empresa, request.Frota, request.Nome);
			IEnumerable<EventMessage> erros = await this.PreValidacao(atributos, cancellationToken).NoSync();

			if (erros != null)
				return erros;

			IdentidadeVeiculo identidade = new IdentidadeVeiculo(request.Identidade);

			// Validation runs before this check, so a request with both a taken name and a taken
			// identity reports NomeVeiculoJaExiste.
			bool identidadeEncontrada = await this.repositorioVeiculo.Existe(identidade, cancellationToken).NoSync();

			if (identidadeEncontrada)
				return Resultado.Evento(new VeiculoJaExiste(request.Identidade));

			// The CadastrarVeiculoComIdentidade request is passed where a CadastrarVeiculo is
			// expected, so the shared path receives it as a CadastrarVeiculo.
			return await this.Handle(identidade, atributos, request, cancellationToken).NoSync();
		}

		/// <summary>
		/// The checks run in a fixed order (name, then company, then fleet) and stop at the first
		/// failure, so only one error is reported even when several apply.
		/// </summary>
		private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
		{
			bool nomeFoiEncontrado = await this.repositorioVeiculo.NomeExiste(atributos.Nome, cancellationToken).NoSync();

			if (nomeFoiEncontrado)
				return Resultado.Evento(new NomeVeiculoJaExiste(atributos.Nome.Valor));

			bool empresaFoiEncontrada = await this.repositorioEmpresa.Existe(atributos.Empresa, cancellationToken).NoSync();

			if (!empresaFoiEncontrada)
				return Resultado.Evento(new EmpresaNaoEncontrada(atributos.Empresa.Valor));

			bool frotaFoiEncontrada = await this.repositorioFrota.Existe(atributos.Frota, cancellationToken).NoSync();

			if (!frotaFoiEncontrada)
				return Resultado.Evento(new FrotaNaoEncontrada(atributos.Frota.Valor));

			// Null, rather than an empty list, signals success to both callers.
			return null;
		}

		private async Task<IEnumerable<EventMessage>> Handle(IdentidadeVeiculo identidade, Atributos atributos, CadastrarVeiculo request, CancellationToken cancellationToken)
		{
			Veiculo veiculo = new Veiculo(identidade, atributos.Nome, atributos.Empresa, atributos.Frota);

			// The identity value is passed alongside the request so that the generated commands
			// refer to the same vehicle being added.
			SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

			using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				// Adicionar is used instead of Salvar because the vehicle is new; both writes
				// share the context and one Commit.
				await this.repositorioVeiculo.Adicionar(veiculo, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}

			// The event is filled from the vehicle's value objects, so it carries the identity
			// whether it was generated or supplied.
			return Resultado.Evento(new VeiculoCadastrado(veiculo.Identidade.Valor, veiculo.Nome.Valor, veiculo.Empresa.Valor, veiculo.Frota.Valor));
		}

		/// <summary>
		/// Converts the raw integers and string of either command into domain identity and name
		/// types once, so validation and construction share the same values.
		/// </summary>
		private readonly struct Atributos
		{
			public readonly IdentidadeEmpresa Empresa;
			public readonly IdentidadeFrota Frota;
			public readonly NomeEntidade Nome;

			public Atributos(int empresa, int frota, string nome)
			{
				this.Empresa = new IdentidadeEmpresa(empresa);
				this.Frota = new IdentidadeFrota(frota);
				this.Nome = new NomeEntidade(nome);
			}
		}
	}
}
