/*
 * Changes a strategic contract by splitting one request into three commands sent on the bus, for
 * name, dates and status, in that order, and returns every event they produce as one sequence. The
 * results are not inspected between sends, so a rejection event from one step does not stop the
 * later ones; only a thrown exception would.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosEstrategicos
{
	internal sealed class CasoUsoAlterarContratoEstrategico : CommandHandler<AlterarContratoEstrategico>
	{
		private readonly Bus bus;

		public CasoUsoAlterarContratoEstrategico(Bus bus)
		{
			this.bus = bus;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarContratoEstrategico request, CancellationToken cancellationToken)
		{
			var eventos = new List<EventMessage>();

			eventos.AddRange(await bus.Send(new AlterarNomeContratoEstrategico(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade, request.NovoNome), cancellationToken).NoSync());
			eventos.AddRange(await bus.Send(new AlterarDatasContratoEstrategico(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade, request.DataInicio, request.DataFim), cancellationToken).NoSync());
			eventos.AddRange(await bus.Send(new AlterarStatusContratoEstrategico(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade, request.Status), cancellationToken).NoSync());

			return eventos;
		}
	}
}
