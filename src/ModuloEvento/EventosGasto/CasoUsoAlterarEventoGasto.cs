/*
 * Applies a full update to an expense event by splitting it into three narrower commands, for
 * name, default value and unit of measure. Each command is sent through the bus in that order, and
 * each one is awaited before the next is sent. The events from all three replies are joined into
 * one list in send order. The name and unit handlers below each open and commit their own unit of
 * work, so each part is saved on its own.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Infrastructure.DependencyInversion;
using static Solribex.Infrastructure.Interface.ThreadingExtensions;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosGasto {
    internal sealed class CasoUsoAlterarEventoGasto
            : CommandHandler<AlterarEventoGasto> {

        private readonly  Bus  bus;
        public CasoUsoAlterarEventoGasto(Bus bus) {
            this.bus = bus;
        }

        /// <summary>
        /// The three sends run one after another, so an exception in any send stops the later ones.
        /// Replies are appended in send order, so name events come before value events, and value
        /// events come before unit events.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarEventoGasto request, CancellationToken cancellationToken) {
            var eventos = new List<EventMessage>();
            eventos.AddRange( await bus.Send( new AlterarNomeEventoGasto( request.Identidade , request.NovoNome )
                                    , cancellationToken).NoSync() );
            eventos.AddRange( await bus.Send( new AlterarValorPadraoEventoGasto( request.Identidade , request.ValorPadrao )
                                    , cancellationToken ).NoSync() );
            eventos.AddRange( await bus.Send( new AlterarUnidadeMedidaEventoGasto( request.Identidade , request.NovoUnidadeMedida )
                                    , cancellationToken ).NoSync() );
            return eventos;
        }
    }
}
