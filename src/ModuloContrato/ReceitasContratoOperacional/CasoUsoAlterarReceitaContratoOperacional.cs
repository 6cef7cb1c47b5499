/*
 * Splits a combined recipe update into three separate commands: dosage per hectare, product total
 * and controller number. It sends them one after another through the bus and concatenates whatever
 * events each one returns.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;
using Solribex.Domain.Application.Messaging;
using System.Collections.Generic;
using System.Threading.Tasks;
using CancellationToken = System.Threading.CancellationToken;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ReceitasContratoOperacional
{
    internal sealed class CasoUsoAlterarReceitaContratoOperacional : CommandHandler<AlterarReceitaContratoOperacional>
    {
        private readonly Bus bus;

        public CasoUsoAlterarReceitaContratoOperacional(Bus bus)
        {
            this.bus = bus;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            // Each command is awaited before the next one is sent, so the events appear in dosage,
            // total, controller order. A command that returns no events adds nothing, and the list
            // may end up empty.
            var eventos = new List<EventMessage>();
            eventos.AddRange(await bus.Send(new AlterarDosagemHectareReceitaContratoOperacional(request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.NovaDosagemHectare), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarTotalProdutoReceitaContratoOperacional(request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.NovoTotalProduto), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarNumeroControladorReceitaContratoOperacional(request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.NovoNumeroControlador), cancellationToken).NoSync());

            return eventos;
        }
    }
}
