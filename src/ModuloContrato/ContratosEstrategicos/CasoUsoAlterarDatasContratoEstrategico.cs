/*
 * Changes the start and end dates of a strategic contract identified by a planning and
 * activity-type pair. It restores the aggregate, rejects an unknown contract or an end before the
 * start, and applies both dates to the aggregate. Only if something changed does it save the
 * aggregate together with a synchronization session inside one unit of work. The success event
 * echoes the requested dates.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosEstrategicos
{
	internal sealed class CasoUsoAlterarDatasContratoEstrategico : CommandHandler<AlterarDatasContratoEstrategico>
	{
		private readonly RepositorioContratoEstrategico repositorioContratoEstrategico;

		private readonly Sincronizador sincronizador;

		private readonly ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao;

		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoAlterarDatasContratoEstrategico(RepositorioContratoEstrategico repositorioContratoEstrategico, Sincronizador sincronizador, ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioContratoEstrategico = repositorioContratoEstrategico;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarDatasContratoEstrategico request, CancellationToken cancellationToken)
		{
			// The contract identity is built from the request's planning and activity-type
			// numbers; a null result means no contract exists for that pair.
			var contratoEstrategico = await repositorioContratoEstrategico.Restaurar(new Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato.IdentidadeContratoEstrategico(
				new Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento.IdentidadePlanejamento(request.IdentidadePlanejamento),
				new Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade.IdentidadeTipoAtividade(request.IdentidadeTipoAtividade)), cancellationToken).NoSync();
			if (contratoEstrategico == null) { return Resultado.Evento(new ContratoEstrategicoNaoEncontrado(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade)); }

			// The comparison is lifted over nullable dates, so it is false whenever either date is
			// null and the check is passed; .Value is reached only when both are set. For example,
			// a start on day 10 with an end on day 5 is rejected.
			if (request.DataFim < request.DataInicio) { return Resultado.Evento(new NaoPermitidaDataFimMenorDataFimContratoEntrategico(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade, request.DataInicio.Value, request.DataFim.Value)); }

			// Collects the events from both setters so the check below can count the no-change
			// results.
			var eventos = new List<DomainEvent>();

			eventos.AddRange(contratoEstrategico.AlterarDataInicio(request.DataInicio));
			eventos.AddRange(contratoEstrategico.AlterarDataFim(request.DataFim));
			// Skips saving only when both date changes report no change.
			if (eventos.FindAll(e => e is NenhumaAlteracaoFoiRealizada).Count == 2) return Resultado.NenhumEvento;

			// The session is prepared from the request before the transaction opens and saved
			// inside it, so its writes share the unit of work's context and the single Commit with
			// the aggregate.
			var sessaoPersistencia = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();

				await repositorioContratoEstrategico.Salvar(contratoEstrategico, unitOfWork.Context).NoSync();
				await sessaoPersistencia.Salvar(unitOfWork.Context).NoSync();

				// Commit is reached only if both saves finish without throwing.
				unitOfWork.Commit();
			}

			return Resultado.Evento(new DatasContratoEstrategicoAlterado(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade, request.DataInicio, request.DataFim));
		}
	}
}
