/*
 * Deregisters a sensor event type. It restores the aggregate, asks over the bus for the total
 * number of references to that type and refuses removal while that total is above zero. Otherwise
 * it starts a synchronization session built from the request, then removes the aggregate and saves
 * the session in one unit of work, answering with a deregistered event. A missing aggregate or a
 * referenced one ends early with a single event and nothing written.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoSensor
{
	internal sealed class CasoUsoDescadastrarTipoEventoSensor : CommandHandler<DescadastrarTipoEventoSensor>
	{
		private readonly Bus bus;
		private readonly RepositorioTipoEventoSensor repositorioTipoEventoSensor;
		private readonly Sincronizador sincronizador;
		private readonly ProvedorComandosSincronizacaoTipoEventoSensor comandosSincronizacao;
		private readonly UnitOfWorkFactory unitOfWorkFactory;

		public CasoUsoDescadastrarTipoEventoSensor(Bus bus, RepositorioTipoEventoSensor repositorioTipoEventoSensor, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoSensor comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
		{
			this.bus = bus;
			this.repositorioTipoEventoSensor = repositorioTipoEventoSensor;
			this.sincronizador = sincronizador;
			this.comandosSincronizacao = comandosSincronizacao;
			this.unitOfWorkFactory = unitOfWorkFactory;
		}

		public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoEventoSensor request, CancellationToken cancellationToken)
		{
			// One identity value serves the restore, the reference query and the refusal event.
			IdentidadeTipoEventoSensor identidade = new IdentidadeTipoEventoSensor(request.Identidade);

			TipoEventoSensor tipoEventoSensor = await repositorioTipoEventoSensor.Restaurar(identidade, cancellationToken).NoSync();

			if (tipoEventoSensor == null)
				return Resultado.Evento(new TipoEventoSensorNaoEncontrado(request.Identidade));

			SomaReferenciasTipoEventoSensor referenciasTipoEventoSensor = await CalcularReferenciasTipoEventoSensor(identidade, cancellationToken).NoSync();

			// Only a total greater than zero blocks removal. For example, a total of 3 returns the
			// subordinates-not-allowed event, while 0 continues to the removal.
			if (referenciasTipoEventoSensor.Total > 0L)
				return Resultado.Evento(new NaoPermitidoDescadastrarTipoEventoSensorComSubordinados(identidade.Valor));

			// The session is started only after the existence and reference checks, so refused
			// requests create no synchronization work.
			SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

			using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
			{
				await unitOfWork.Begin().NoSync();
				await repositorioTipoEventoSensor.Remover(tipoEventoSensor, unitOfWork.Context).NoSync();
				await sincronizacao.Salvar(unitOfWork.Context).NoSync();
				// Commit follows both the removal and the session save on the shared context; an
				// exception in either skips it.
				unitOfWork.Commit();
			}

			return Resultado.Evento(new TipoEventoSensorDescadastrado(request.Identidade));
		}

		/// <summary>
		/// The count comes from sending the query message over the bus; this handler only reads
		/// Total from the typed reply.
		/// </summary>
		private Task<SomaReferenciasTipoEventoSensor> CalcularReferenciasTipoEventoSensor(IdentidadeTipoEventoSensor identidade, CancellationToken cancellationToken)
		{
			return bus.Send(new ObterSomaReferenciasTipoEventoSensor(identidade.Valor), cancellationToken);
		}
	}
}
