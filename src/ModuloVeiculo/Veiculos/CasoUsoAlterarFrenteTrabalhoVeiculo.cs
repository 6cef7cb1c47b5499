/*
 * Moves a vehicle to another work front, or clears its work front, and records matching
 * synchronization commands. Handle restores the vehicle and checks that any requested work front
 * exists. It then lets the vehicle aggregate apply the change, and stops with no events when the
 * aggregate reports that nothing changed. Otherwise it prepares a synchronization session from the
 * request and saves the vehicle and that session in one unit of work before reporting the change.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
	internal sealed class CasoUsoAlterarFrenteTrabalhoVeiculo
		: CommandHandler<AlterarFrenteTrabalhoVeiculo>
	{
		private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
		private readonly RepositorioVeiculo repositorioVeiculo;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoAlterarFrenteTrabalhoVeiculo
		(
			RepositorioFrenteTrabalho repositorioFrenteTrabalho,
			RepositorioVeiculo repositorioVeiculo,
			Sincronizador sincronizador,
			ProvedorComandosSincronizacaoVeiculo comandosSincronizacao,
			UnitOfWorkFactory unitOfWorkFactory
		)
		{
			this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
			this.repositorioVeiculo = repositorioVeiculo;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarFrenteTrabalhoVeiculo request, CancellationToken cancellationToken)
		{
			// A null result means no vehicle has this identity, and the handler answers with a
			// not-found event instead of throwing.
			Veiculo veiculo = await repositorioVeiculo.Restaurar(new IdentidadeVeiculo(request.Identidade), cancellationToken).NoSync();

			if (veiculo == null)
				return Resultado.Evento(new VeiculoNaoEncontrado(identidade: request.Identidade));

			// A request without a value becomes a null identity, which skips the existence lookup
			// below and is passed to the aggregate as is.
			IdentidadeFrenteTrabalho frenteTrabalho = request.NovaFrenteTrabalho.HasValue ? new IdentidadeFrenteTrabalho(request.NovaFrenteTrabalho.Value) : null;

			if (frenteTrabalho != null)
			{
				bool frenteTrabalhoExiste = await repositorioFrenteTrabalho.Existe(frenteTrabalho, cancellationToken).NoSync();

				if (!frenteTrabalhoExiste)
					return Resultado.Evento(new Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos.FrenteTrabalhoNaoEncontrada(frenteTrabalho.Valor));
			}

			// The aggregate decides whether anything changed; these events are only inspected here
			// and are not returned to the caller.
			DomainEventCollection eventos = veiculo.AlterarFrenteTrabalho(frenteTrabalho);

			if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
				return Resultado.NenhumEvento;

			// Inicializar is awaited before the unit of work opens; only the session's Salvar
			// joins the transaction.
			SessaoSincronizacao sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
			{
				// The vehicle and the synchronization data share unitOfWork.Context, so Commit is
				// reached only after both saves finish, and the two are committed together.
				await unitOfWork.Begin().NoSync();
				await this.repositorioVeiculo.Salvar(veiculo, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				unitOfWork.Commit();
			}

			return Resultado.Evento(new FrenteTrabalhoVeiculoAlterada(identidade: request.Identidade, identidadeFrenteTrabalho: request.NovaFrenteTrabalho));
		}
	}
}
