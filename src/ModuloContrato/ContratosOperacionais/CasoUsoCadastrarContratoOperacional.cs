/*
 * Registers a new operational contract for a service-order and operation pair. Handle first turns
 * the request into an Atributos value. PreValidacao then checks the name, the operation and the
 * service order, the tactical contract they imply and any duplicate, returning the first rejection
 * event or null. Only when null comes back does the private Handle build the aggregate, prepare a
 * synchronization session and add both inside one unit of work, then report the new contract as an
 * event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosOperacionais
{
	internal sealed class CasoUsoCadastrarContratoOperacional : CommandHandler<CadastrarContratoOperacional>
	{
		private readonly RepositorioContratoOperacional repositorioContratoOperacional;

		private readonly RepositorioContratoTatico repositorioContratoTatico;

		private readonly RepositorioOrdemServico repositorioOrdemServico;

		private readonly RepositorioOperacao repositorioOperacao;

		private readonly Sincronizador sincronizador;

		private readonly ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao;

		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoCadastrarContratoOperacional(RepositorioContratoOperacional repositorioContratoOperacional, RepositorioContratoTatico repositorioContratoTatico, RepositorioOrdemServico repositorioOrdemServico, RepositorioOperacao repositorioOperacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioContratoOperacional = repositorioContratoOperacional;
			this.repositorioContratoTatico = repositorioContratoTatico;
			this.repositorioOrdemServico = repositorioOrdemServico;
			this.repositorioOperacao = repositorioOperacao;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(CadastrarContratoOperacional request, CancellationToken cancellationToken)
		{
			// Atributos wraps the raw request numbers and name in domain identity types, so
			// validation and creation work on the same converted values.
			var atributos = new Atributos(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.Nome, request.DataInicio, request.DataFim, request.Status, request.MapaAplicacao);
			var erros = await PreValidacao(atributos, cancellationToken).NoSync();
			// A non-null result is already a rejection event list and is returned unchanged;
			// nothing is written.
			if (erros != null) return erros;

			var identidade = new IdentidadeContratoOperacional(atributos.OrdemServico, atributos.Operacao);

			return await Handle(identidade, atributos, request, cancellationToken).NoSync();
		}

		private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
		{
			// The name is optional. Uniqueness is checked only when a name was given, and it is
			// checked before any other rule, so a taken name is reported first.
			if (atributos.Nome != null)
			{
				bool nomeFoiEncontrado = await repositorioContratoOperacional.NomeExiste(atributos.Nome, cancellationToken).NoSync();
				if (nomeFoiEncontrado) return Resultado.Evento(new NomeContratoOperacionalJaExiste(atributos.Nome.Valor));
			}

			// Both are restored up front, even if one is missing, because the tactical-contract
			// check needs data from both.
			var operacao = await repositorioOperacao.Restaurar(atributos.Operacao, cancellationToken).NoSync();
			var ordemServico = await repositorioOrdemServico.Restaurar(atributos.OrdemServico, cancellationToken).NoSync();
			if (ordemServico != null && operacao != null)
			{
				// The tactical contract is keyed by the service order's micro-planning and the
				// operation's activity, so it is found through the two restored aggregates rather
				// than through the request.
				var contratoTaticoFoiEncontrado = await repositorioContratoTatico.Existe(new IdentidadeContratoTatico(new IdentidadeMicroPlanejamento(ordemServico.MicroPlanejamento.Valor), new IdentidadeAtividade(operacao.Atividade.Valor)), cancellationToken).NoSync();
				// This check runs before the not-found checks below, and only when both aggregates
				// exist; when either is missing the lookup is skipped and the matching not-found
				// event is returned instead.
				if (!contratoTaticoFoiEncontrado) { return Resultado.Evento(new ContratoTaticoNaoEncontrado(ordemServico.MicroPlanejamento.Valor, operacao.Atividade.Valor)); }
			}

			bool operacaoFoiEncontrada = operacao != null;
			// If both are missing, only OperacaoNaoEncontrada is reported, since the operation is
			// checked first.
			if (!operacaoFoiEncontrada) return Resultado.Evento(new OperacaoNaoEncontrada(atributos.Operacao.Valor));

			bool ordemServicoFoiEncontrada = ordemServico != null;
			if (!ordemServicoFoiEncontrada) return Resultado.Evento(new OrdemServicoNaoEncontrada(atributos.OrdemServico.Valor));

			// The contract's identity is the service order and operation pair, so a second
			// contract for the same pair is rejected here instead of being added.
			bool contratoOperacionalFoiEncontrado = await repositorioContratoOperacional.Existe(new IdentidadeContratoOperacional(atributos.OrdemServico, atributos.Operacao), cancellationToken).NoSync();
			if (contratoOperacionalFoiEncontrado) return Resultado.Evento(new ContratoOperacionalJaExiste(atributos.OrdemServico.Valor, atributos.Operacao.Valor));

			// Null signals that every rule passed; the caller treats any non-null value as the
			// final result.
			return null;
		}

		private async Task<IEnumerable<EventMessage>> Handle(IdentidadeContratoOperacional identidade, Atributos atributos, CadastrarContratoOperacional request, CancellationToken cancellationToken)
		{
			// The aggregate receives the already-validated values, with EstaAberto standing in for
			// the request status.
			var contratoOperacional = new ContratoOperacional(identidade, atributos.Nome, atributos.DataInicio, atributos.DataFim, atributos.EstaAberto, atributos.MapaAplicacao);

			// Prepared before the unit of work opens and saved inside it, so the synchronization
			// writes share its context and the one Commit with the new contract.
			var sessaoPersistencia = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();

				await repositorioContratoOperacional.Adicionar(contratoOperacional, unitOfWork.Context).NoSync();
				await sessaoPersistencia.Salvar(unitOfWork.Context).NoSync();

				unitOfWork.Commit();
			}

			// The status is mapped back from the boolean, so a request with any status other than
			// Aberto is reported as Fechado. Nome?.Valor yields null when no name was given.
			return Resultado.Evento(new ContratoOperacionalCadastrado(contratoOperacional.Identidade.OrdemServico.Valor, contratoOperacional.Identidade.Operacao.Valor, contratoOperacional.Nome?.Valor, contratoOperacional.DataInicio, contratoOperacional.DataFim, contratoOperacional.EstaAberto ? Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados.StatusContrato.Aberto : Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados.StatusContrato.Fechado, contratoOperacional.MapaAplicacao));
		}

		/// <summary>
		/// Holds the request fields converted to domain types. As a readonly struct it is passed by
		/// value and its fields cannot change between validation and creation.
		/// </summary>
		private readonly struct Atributos
		{
			public readonly IdentidadeOperacao Operacao;

			public readonly IdentidadeOrdemServico OrdemServico;

			public readonly NomeEntidade Nome;

			public readonly DateTime? DataInicio;

			public readonly DateTime? DataFim;

			public readonly bool EstaAberto;

			public readonly object MapaAplicacao;

			public Atributos(int ordemServico, int operacao, string nome, DateTime? dataInicio, DateTime? dataFim, Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados.StatusContrato status, object mapaAplicacao)
			{
				OrdemServico = new IdentidadeOrdemServico(ordemServico);
				Operacao = new IdentidadeOperacao(operacao);
				// A null name stays null instead of becoming a NomeEntidade, which is what lets
				// PreValidacao skip the uniqueness check.
				Nome = nome != null ? new NomeEntidade(nome) : null;
				DataInicio = dataInicio;
				DataFim = dataFim;
				// Only Aberto yields true; every other status value produces a closed contract.
				EstaAberto = status == Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados.StatusContrato.Aberto;
				MapaAplicacao = mapaAplicacao;
			}
		}
	}
}
