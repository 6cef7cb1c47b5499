/*
 * Splits a full edit of a maintenance event into three narrower commands, for name, default value
 * and unit of measure, sends each through the bus, and returns every event they produce as one
 * list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosManutencao
{
    internal sealed class CasoUsoAlterarEventoManutencao
        : CommandHandler<AlterarEventoManutencao>
    {
        private readonly Bus bus;

        public CasoUsoAlterarEventoManutencao(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarEventoManutencao request,
            CancellationToken cancellationToken)
        {
            // Each Send is awaited before the next starts, so the sub-commands run one after
            // another in this order. The results are not inspected, so a failure event from one
            // does not stop the others. The list is empty if none reports anything.
            List<EventMessage> eventos = new List<EventMessage>();

            eventos.AddRange(
                await bus.Send(
                    new AlterarNomeEventoManutencao(request.Identidade, request.NovoNome),
                    cancellationToken).NoSync());

            eventos.AddRange(
                await bus.Send(
                    new AlterarValorPadraoEventoManutencao(request.Identidade, request.ValorPadrao),
                    cancellationToken).NoSync());

            eventos.AddRange(
                await bus.Send(
                    new AlterarUnidadeMedidaEventoManutencao(request.Identidade, request.NovoUnidadeMedida),
                    cancellationToken).NoSync());

            return eventos;
        }
    }
}
