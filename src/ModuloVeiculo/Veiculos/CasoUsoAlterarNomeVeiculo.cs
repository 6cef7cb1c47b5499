/*
 * Renames a vehicle while keeping vehicle names unique, then stores the rename and its
 * synchronization commands together. The vehicle is restored first, and a missing one yields
 * VeiculoNaoEncontrado. The aggregate then applies the new name, and an unchanged name ends the
 * request with no events. Only a real change is checked against existing names, and then the
 * vehicle and a synchronization session built from the request are saved in one unit of work.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
	internal sealed class CasoUsoAlterarNomeVeiculo
		: CommandHandler<AlterarNomeVeiculo>
	{
		private readonly RepositorioVeiculo repositorioVeiculo;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoAlterarNomeVeiculo
		(
			RepositorioVeiculo repositorioVeiculo,
			Sincronizador sincronizador,
			ProvedorComandosSincronizacaoVeiculo comandosSincronizacao,
			UnitOfWorkFactory unitOfWorkFactory
		)
		{
			this.repositorioVeiculo = repositorioVeiculo;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeVeiculo request, CancellationToken cancellationToken)
		{
			Veiculo veiculo = await this.repositorioVeiculo.Restaurar(new IdentidadeVeiculo(request.Identidade), cancellationToken).NoSync();

			if (veiculo == null)
				return Resultado.Evento(new VeiculoNaoEncontrado(request.Identidade));

			NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);

			// The name is applied before the duplicate lookup, so a request that repeats the
			// vehicle's current name returns here and never reaches NomeExiste.
			DomainEventCollection eventos = veiculo.AlterarNome(nomeEntidade);

			if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
				return Resultado.NenhumEvento;

			bool nomeFoiEncontrado = await this.repositorioVeiculo.NomeExiste(nomeEntidade, cancellationToken).NoSync();

			// The aggregate was already changed in memory, but returning here saves nothing, so
			// the rename is dropped.
			if (nomeFoiEncontrado)
				return Resultado.Evento(new NomeVeiculoJaExiste(nomeEntidade.Valor));

			SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			// Both saves use the same context, and a single Commit stores them together.
			using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await this.repositorioVeiculo.Salvar(veiculo, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}

			return Resultado.Evento(new NomeVeiculoAlterado(request.Identidade, request.NovoNome));
		}
	}
}
