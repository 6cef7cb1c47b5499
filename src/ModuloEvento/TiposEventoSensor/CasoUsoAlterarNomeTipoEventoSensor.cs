/*
 * Handles renaming a sensor event type. It restores the aggregate, lets it apply the new name and
 * refuses the change if another sensor event type already has that name. When the rename stands,
 * it starts a synchronization session from the request and persists the aggregate and the session
 * together in one unit of work. It answers with a name-changed event, or with a not-found event, a
 * name-exists event or no events when it stops early.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoSensor
{
	internal sealed class CasoUsoAlterarNomeTipoEventoSensor : CommandHandler<AlterarNomeTipoEventoSensor>
	{
		private readonly RepositorioTipoEventoSensor repositorioTipoEventoSensor;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoTipoEventoSensor comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoAlterarNomeTipoEventoSensor(RepositorioTipoEventoSensor repositorioTipoEventoSensor, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoSensor comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.repositorioTipoEventoSensor = repositorioTipoEventoSensor;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTipoEventoSensor request, CancellationToken cancellationToken)
		{
			TipoEventoSensor tipoEventoSensor = await repositorioTipoEventoSensor.Restaurar(new IdentidadeTipoEventoSensor(request.Identidade), cancellationToken).NoSync();

			// No aggregate for the identity is answered with a not-found event, before any name
			// handling.
			if (tipoEventoSensor == null)
				return Resultado.Evento(new TipoEventoSensorNaoEncontrado(request.Identidade));

			// One NomeEntidade is built from the request string and shared by the aggregate
			// change, the uniqueness query and the conflict event.
			NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);

			DomainEventCollection eventos = tipoEventoSensor.AlterarNome(nomeEntidade);

			// Checking for NenhumaAlteracaoFoiRealizada first means re-submitting the current name
			// returns no events without querying for duplicates.
			if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
				return Resultado.NenhumEvento;

			// A taken name aborts after the in-memory rename, and the modified aggregate is
			// discarded without being saved.
			if (await repositorioTipoEventoSensor.NomeExiste(nomeEntidade, cancellationToken).NoSync())
				return Resultado.Evento(new NomeTipoEventoSensorJaExiste(nomeEntidade.Valor));

			// Synchronization commands are derived from the request only after all checks pass.
			SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioTipoEventoSensor.Salvar(tipoEventoSensor, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				// Commit comes after both writes share unit-of-work context; an exception in
				// either skips it.
				unitOfWork.Commit();
			}

			return Resultado.Evento(new NomeTipoEventoSensorAlterado(request.Identidade, request.NovoNome));
		}
	}
}
