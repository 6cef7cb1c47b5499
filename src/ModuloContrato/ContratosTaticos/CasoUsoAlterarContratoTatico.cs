/*
 * Splits a whole tactical-contract edit into three separate commands sent over the bus: name
 * first, then dates, then status. The events each command returns are gathered into one list.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosTaticos
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Solribex.Domain.Application.Messaging;

    using ContratoTaticoMensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;

    internal sealed class CasoUsoAlterarContratoTatico : CommandHandler<ContratoTaticoMensagens.AlterarContratoTatico>
    {
        private readonly Bus bus;

        public CasoUsoAlterarContratoTatico(Bus bus)
        {
            this.bus = bus;
        }

        /// <summary>
        /// The three sends run one after another in this fixed order, whatever events an earlier
        /// one returns. A not-found or rejected step does not stop the later ones, and the caller
        /// receives every step's events together in send order.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(ContratoTaticoMensagens.AlterarContratoTatico request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            eventos.AddRange(await bus.Send(new ContratoTaticoMensagens.AlterarNomeContratoTatico(request.IdentidadeMicroPlanejamento, request.IdentidadeAtividade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new ContratoTaticoMensagens.AlterarDatasContratoTatico(request.IdentidadeMicroPlanejamento, request.IdentidadeAtividade, request.DataInicio, request.DataFim), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new ContratoTaticoMensagens.AlterarStatusContratoTatico(request.IdentidadeMicroPlanejamento, request.IdentidadeAtividade, request.Status), cancellationToken).NoSync());

            return eventos;
        }
    }
}
