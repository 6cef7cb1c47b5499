/*
 * Splits a full activity update into two commands, one renaming the activity and one changing its
 * application, and returns the events of both.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Atividades
{
    internal sealed class CasoUsoAlterarAtividade : CommandHandler<AlterarAtividade>
    {
        private readonly Bus bus;

        public CasoUsoAlterarAtividade(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarAtividade request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();
            // The commands are sent one after the other, so the rename finishes before the
            // application command starts. A not-found or no-change result from the first does not
            // stop the second, and both event lists are returned in send order.
            eventos.AddRange(await bus.Send(new AlterarNomeAtividade(request.Identidade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarAplicativoAtividade(request.Identidade, request.NovoAplicativo), cancellationToken).NoSync());
            return eventos;
        }
    }
}
