/*
 * Applies a full vehicle edit by splitting it into seven narrower commands. These are sent one
 * after another through the bus, and every event they return is gathered into a single list.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
	internal class CasoUsoAlterarVeiculo
		: CommandHandler<AlterarVeiculo>
	{
		private readonly Bus bus;

		public CasoUsoAlterarVeiculo(Bus bus)
		{
			this.bus = bus;
		}

		public async Task<IEnumerable<EventMessage>> Handle(AlterarVeiculo request, CancellationToken cancellationToken)
		{
			List<EventMessage> eventos = new List<EventMessage>();

			// The rename runs first and also serves as the existence check for the vehicle.
			eventos.AddRange(await this.bus.Send(new AlterarNomeVeiculo(request.Identidade, request.Nome), cancellationToken).NoSync());

			VeiculoNaoEncontrado veiculoCadastrado = eventos.FirstOfTypeOrDefault<VeiculoNaoEncontrado>();

			// Only VeiculoNaoEncontrado stops the chain. Other failure events, such as a duplicate
			// name, stay in the list while the remaining commands still run.
			if (veiculoCadastrado != null)
				return eventos;

			// Each command is awaited before the next is sent, so the events keep this order:
			// fleet, characteristics, telemetry, activity, company and work front.
			eventos.AddRange(await this.bus.Send(new ReassociarFrotaVeiculo(request.Identidade, request.Frota), cancellationToken).NoSync());
			eventos.AddRange(await this.bus.Send(new AlterarCaracteristicasVeiculo(request.Identidade, request.Marca, request.Modelo, request.Potencia, request.Largura), cancellationToken).NoSync());
			eventos.AddRange(await this.bus.Send(new AlterarComportamentoTelemetriaVeiculo(request.Identidade, request.IntervaloEnvioTelemetria, request.IntervaloRegistroTelemetria), cancellationToken).NoSync());
			eventos.AddRange(await this.bus.Send(new AlterarComportamentoAtividadeVeiculo(request.Identidade, request.TempoEntrarParada, request.TempoSairParada, request.VelocidadeMinimaParaEntrarParada), cancellationToken).NoSync());
			eventos.AddRange(await this.bus.Send(new ReassociarEmpresaVeiculo(request.Identidade, request.Empresa), cancellationToken).NoSync());
			eventos.AddRange(await this.bus.Send(new AlterarFrenteTrabalhoVeiculo(request.Identidade, request.FrenteTrabalho), cancellationToken).NoSync());

			return eventos;
		}
	}
}
