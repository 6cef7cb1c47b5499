/*
 * Removes an operational contract identified by a service-order and operation pair. Handle
 * restores the contract, asks the bus for the sum of references that depend on it, and refuses
 * removal while that sum is above zero. Otherwise it removes the aggregate and saves a
 * synchronization session within one unit of work. It then reports the removed contract's data,
 * taken from the instance restored before removal.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosOperacionais
{
	internal sealed class CasoUsoDescadastrarContratoOperacional : CommandHandler<DescadastrarContratoOperacional>
	{
		/// <summary>
		/// Used only to send the reference-sum query to its handler.
		/// </summary>
		private readonly Bus bus;

		private readonly RepositorioContratoOperacional repositorioContratoOperacional;

		private readonly Sincronizador sincronizador;

		private readonly ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao;

		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoDescadastrarContratoOperacional(Bus bus, RepositorioContratoOperacional repositorioContratoOperacional, Sincronizador sincronizador, ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.bus = bus;
			this.repositorioContratoOperacional = repositorioContratoOperacional;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(DescadastrarContratoOperacional request, CancellationToken cancellationToken)
		{
			var identidade = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico), new IdentidadeOperacao(request.IdentidadeOperacao));

			var contratoOperacional = await repositorioContratoOperacional.Restaurar(identidade, cancellationToken).NoSync();
			// A missing contract ends the request here, before any reference query is sent.
			if (contratoOperacional == null) { return Resultado.Evento(new ContratoOperacionalNaoEncontrado(request.IdentidadeOrdemServico, request.IdentidadeOperacao)); }

			var referenciasContratoOperacional = await CalcularReferenciasContratoOperacional(identidade, cancellationToken).NoSync();
			// Any positive total blocks the removal: a total of 1 returns the rejection event and
			// nothing is written. Only a total of 0 or less goes on.
			if (referenciasContratoOperacional.Total > 0)
			{
				return Resultado.Evento(new NaoPermitidoDescadastrarContratoOperacionalComSubordinados(identidade.OrdemServico.Valor, identidade.Operacao.Valor));
			}

			// Prepared before the transaction and saved inside it, so the synchronization writes
			// share the unit of work's context and its single Commit.
			var sessaoPersistencia = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();

				await repositorioContratoOperacional.Remover(contratoOperacional, unitOfWork.Context).NoSync();
				await sessaoPersistencia.Salvar(unitOfWork.Context).NoSync();

				unitOfWork.Commit();
			}

			// The event is filled from the in-memory aggregate restored above, so it carries the
			// name, dates, status and map the contract had when it was removed. A contract that is
			// not open is reported as Fechado.
			return Resultado.Evento(new ContratoOperacionalDescadastrado(request.IdentidadeOrdemServico, request.IdentidadeOperacao, contratoOperacional.Nome?.Valor, contratoOperacional.DataInicio, contratoOperacional.DataFim, contratoOperacional.EstaAberto ? Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados.StatusContrato.Aberto : Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados.StatusContrato.Fechado, contratoOperacional.MapaAplicacao));
		}

		/// <summary>
		/// Returns the bus task directly without awaiting, so the caller's await receives the
		/// SomaReferenciasContratoOperacional produced by the query handler.
		/// </summary>
		private Task<SomaReferenciasContratoOperacional> CalcularReferenciasContratoOperacional(IdentidadeContratoOperacional identidade, CancellationToken cancellationToken)
		{
			return bus.Send(new ObterSomaReferenciasContratoOperacional(identidade.OrdemServico.Valor, identidade.Operacao.Valor), cancellationToken);
		}
	}
}
