/*
 * Splits a combined device-change command into three commands (name, company, work front) and
 * sends them through the bus one after another. It returns all the events they produced, in the
 * same order. Each send is awaited before the next, and this handler opens no unit of work of its
 * own.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Dispositivos
{
    internal sealed class CasoUsoAlterarDispositivo : CommandHandler<AlterarDispositivo>
    {
        private readonly Solribex.Domain.Application.Messaging.Bus bus;

        public CasoUsoAlterarDispositivo(Solribex.Domain.Application.Messaging.Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarDispositivo request, CancellationToken cancellationToken)
        {
            List<EventMessage> eventos = new List<EventMessage>();

            // An error event from one step, such as DispositivoNaoEncontrado, is just collected
            // here, and the next command is still sent.
            eventos.AddRange(await bus.Send(new AlterarNomeDispositivo(request.Identidade, request.NovoNome), cancellationToken).NoSync());

            eventos.AddRange(await bus.Send(new ReassociarEmpresaDispositivo(request.Identidade, request.NovaEmpresa), cancellationToken).NoSync());

            eventos.AddRange(await bus.Send(new AlterarFrenteTrabalhoDispositivo(request.Identidade, request.NovaFrenteTrabalho), cancellationToken).NoSync());

            return eventos;
        }
    }
}
