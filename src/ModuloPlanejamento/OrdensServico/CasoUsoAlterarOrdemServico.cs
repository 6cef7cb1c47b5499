/*
 * Edits a service order by sending two commands on the bus in a fixed order, first the rename and
 * then the short-name change, and joins the events each one returns into one list in that order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Infra = Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
    internal sealed class CasoUsoAlterarOrdemServico : Infra.CommandHandler<AlterarOrdemServico>
    {
        private readonly Infra.Bus bus;

        public CasoUsoAlterarOrdemServico(Infra.Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<Infra.EventMessage>> Handle(AlterarOrdemServico request, CancellationToken cancellationToken)
        {
            List<Infra.EventMessage> eventos = new List<Infra.EventMessage>();

            eventos.AddRange(await bus.Send(new AlterarNomeOrdemServico(request.Identidade, request.NovoNome), cancellationToken).NoSync());

            // This is sent whatever the first command returned, so a not-found or duplicate-name
            // event from the rename is followed by the short-name handler's own events.
            eventos.AddRange(await bus.Send(new AlterarNomeCurtoOrdemServico(request.Identidade, request.NovoNomeCurto), cancellationToken).NoSync());

            return eventos;
        }
    }
}
