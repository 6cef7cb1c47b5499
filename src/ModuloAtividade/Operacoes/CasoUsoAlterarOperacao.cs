/*
 * Splits a combined edit of an operation into a rename command and a recommendation command. It
 * sends each one through the bus in that order and returns their events concatenated.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Operacoes
{
    internal sealed class CasoUsoAlterarOperacao : CommandHandler<AlterarOperacao>
    {
        private readonly Bus bus;

        public CasoUsoAlterarOperacao(Bus bus) => this.bus = bus;        

        public async Task<IEnumerable<EventMessage>> Handle(AlterarOperacao request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // The second command is sent whatever events the first produced, so a rejected rename
            // does not stop the recommendation update.
            eventos.AddRange(await bus.Send(new AlterarNomeOperacao(request.Identidade, request.NovoNome), cancellationToken));
            eventos.AddRange(await bus.Send(new AlterarRecomendacaoOperacao(request.Identidade, request.NovoRisco, request.NovaPrevencao), cancellationToken));

            return eventos;
        }
    }
}
