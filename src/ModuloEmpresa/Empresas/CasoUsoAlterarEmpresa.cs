/*
 * Splits a full company edit into a name change and a contact change. It sends each through the
 * bus in turn and returns the events of both, name events first.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    internal sealed class CasoUsoAlterarEmpresa : CommandHandler<AlterarEmpresa>
    {
        private readonly Bus bus;

        public CasoUsoAlterarEmpresa(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarEmpresa request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();
            // The contact command is sent whatever this one returned, so a not-found or
            // duplicate-name event is followed by the contact command's own events.
            eventos.AddRange(await bus.Send(new AlterarNomeEmpresa(request.Identidade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarContatoEmpresa(request.Identidade, request.Pais, request.Estado, request.Cidade), cancellationToken).NoSync());
            return eventos;
        }
    }
}
