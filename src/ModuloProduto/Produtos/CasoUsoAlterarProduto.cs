/*
 * Applies a full product edit by sending a name-change command and then a unit-change command
 * through the bus, returning the events of both in that order.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Produtos
{
    internal sealed class CasoUsoAlterarProduto : CommandHandler<AlterarProduto>
    {
        private readonly Bus bus;

        public CasoUsoAlterarProduto(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarProduto request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // The second command is sent whatever the first returned, so a rejected name such as
            // NomeProdutoJaExiste does not stop the unit change. The two commands are dispatched
            // separately rather than under a unit of work opened here.
            eventos.AddRange(await bus.Send(new AlterarNomeProduto(
                request.Identidade, request.NovoNome), cancellationToken).NoSync());

            eventos.AddRange(await bus.Send(new AlterarUnidadeProduto(
                request.Identidade, request.NovaUnidade), cancellationToken).NoSync());

            return eventos;
        }
    }
}
