/*
 * Splits a full mission update into four narrower commands (name, dates, status and application
 * map). It dispatches them one after another through the bus and returns all the events they
 * produce, joined into one list.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.Missoes
{
    internal sealed class CasoUsoAlterarMissao :
        CommandHandler<AlterarMissao>
    {
        private readonly Bus bus;

        public CasoUsoAlterarMissao(Bus bus)
        {
            this.bus = bus;
            
        }
        public async Task<IEnumerable<EventMessage>> Handle(AlterarMissao request, CancellationToken cancellationToken)
        {
            // Each send is awaited before the next starts, so events appear in the order name,
            // dates, status, map. If any send throws, the remaining commands are not sent and the
            // events gathered so far are not returned.
            List<EventMessage> eventos = new List<EventMessage>();
            eventos.AddRange(
                await bus.Send(
                    new AlterarNomeMissao(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.NovoNome), 
                    cancellationToken
                ).NoSync()
            );
            eventos.AddRange(
                await bus.Send(
                    new AlterarDatasMissao(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.NovaDataInicio, request.NovaDataFim),
                    cancellationToken
                ).NoSync()
            );
            eventos.AddRange(
                await bus.Send(
                    new AlterarStatusMissao(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.NovoStatus),
                    cancellationToken
                ).NoSync()
            );
            eventos.AddRange(
                await bus.Send(
                    new AlterarMapaAplicacaoMissao(request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.IdentidadeTalhao, request.NovoMapaAplicacao),
                    cancellationToken
                ).NoSync()
            );
            // If none of the four sends yields an event, the returned list is empty.
            return eventos;
        }
    }
}
