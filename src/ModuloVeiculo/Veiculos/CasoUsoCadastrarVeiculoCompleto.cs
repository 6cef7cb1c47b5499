/*
 * Registers a vehicle and then fills in its remaining settings by sending a chain of commands over
 * the bus, collecting every event they return in order. Only the identity from the
 * VeiculoCadastrado event links the steps, so the later commands run only if registration produced
 * that event.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    internal class CasoUsoCadastrarVeiculoCompleto : CommandHandler<CadastrarVeiculoCompleto>
    {
        private readonly Bus bus;

        public CasoUsoCadastrarVeiculoCompleto(Bus bus) => this.bus = bus;

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarVeiculoCompleto request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            eventos.AddRange(await bus.Send(new CadastrarVeiculo(request.Nome, request.Empresa, request.Frota), cancellationToken).NoSync());

            var veiculoCadastrado = eventos.FirstOfTypeOrDefault<VeiculoCadastrado>();
            // When registration yields no VeiculoCadastrado, the events it did return are passed
            // back unchanged and no follow-up command is sent.
            if (veiculoCadastrado == null) return eventos;

            // The four follow-up commands are awaited one after another. Nothing here undoes
            // earlier steps if a later send throws, and the returned list keeps each command's
            // events in send order.
            eventos.AddRange(await bus.Send(new AlterarFrenteTrabalhoVeiculo(veiculoCadastrado.Identidade, request.FrenteTrabalho), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarCaracteristicasVeiculo(veiculoCadastrado.Identidade, request.Marca, request.Modelo, request.Potencia, request.Largura), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarComportamentoTelemetriaVeiculo(veiculoCadastrado.Identidade, request.IntervaloEnvioTelemetria, request.IntervaloRegistroTelemetria), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarComportamentoAtividadeVeiculo(veiculoCadastrado.Identidade, request.TempoEntrarParada, request.TempoSairParada, request.VelocidadeMinimaParaEntrarParada), cancellationToken).NoSync());

            return eventos;
        }
    }
}
