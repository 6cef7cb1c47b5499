/*
 * Splits a full edit of an operational contract into four commands, for name, dates, status and
 * application map, and sends them one after another through the bus. Each command is keyed by the
 * same service-order and operation identities. The events each command returns are appended in
 * send order and returned as one list. Nothing here reads those events, so a not-found or
 * no-change result from one command does not stop the later ones; only a thrown exception does.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosOperacionais
{
    [Transient]
    internal sealed class CasoUsoAlterarContratoOperacional : CommandHandler<AlterarContratoOperacional>
    {
        /// <summary>
        /// Dispatches each sub-command; each Send yields the events produced by the handler that
        /// took it.
        /// </summary>
        private readonly Bus bus;

        public CasoUsoAlterarContratoOperacional(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarContratoOperacional request,
            CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            // Each Send is awaited before the next command is built, so the four run strictly in
            // sequence and never concurrently.
            eventos.AddRange(
                await bus.Send(
                    new AlterarNomeContratoOperacional(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.NovoNome),
                    cancellationToken).NoSync());

            eventos.AddRange(
                await bus.Send(
                    new AlterarDatasContratoOperacional(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.DataInicio,
                        request.DataFim),
                    cancellationToken).NoSync());

            eventos.AddRange(
                await bus.Send(
                    new AlterarStatusContratoOperacional(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.Status),
                    cancellationToken).NoSync());

            eventos.AddRange(
                await bus.Send(
                    new AlterarMapaAplicacaoContratoOperacional(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.MapaAplicacao),
                    cancellationToken).NoSync());

            return eventos;
        }
    }
}
