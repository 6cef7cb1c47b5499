/*
 * Applies new telemetry send and record intervals, given in seconds, to a stored vehicle. Handle
 * restores the vehicle by identity, wraps each interval present in the request, and lets the
 * vehicle decide whether they differ from what it holds. Only on a change does it prepare a
 * synchronization session from the request and save the vehicle together with that session in one
 * committed unit of work.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Time = Solribex.Mathematics.Model.Dimensions.Time.Second;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    internal sealed class CasoUsoAlterarComportamentoTelemetriaVeiculo : CommandHandler<AlterarComportamentoTelemetriaVeiculo>
    {
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarComportamentoTelemetriaVeiculo(RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador, ProvedorComandosSincronizacaoVeiculo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(AlterarComportamentoTelemetriaVeiculo request, CancellationToken cancellationToken)
        {
            var veiculo = await repositorioVeiculo.Restaurar(new IdentidadeVeiculo(request.Identidade), cancellationToken).NoSync();

            // An unknown identity is answered with a not-found event; nothing further runs.
            if (veiculo == null)
                return Resultado.Evento(new Eventos.VeiculoNaoEncontrado(request.Identidade));

            // An interval absent from the request stays null, so either interval can be changed on
            // its own.
            Time? intervaloEnvioTelemetriaVeiculo = request.NovoIntervaloEnvioTelemetriaVeiculo != null ? new Time(request.NovoIntervaloEnvioTelemetriaVeiculo.Value) : default(Time?);
            Time? intervaloRegistroTelemetriaVeiculo = request.NovoIntervaloRegistroTelemetriaVeiculo != null ? new Time(request.NovoIntervaloRegistroTelemetriaVeiculo.Value) : default(Time?);

            var eventos = veiculo.DefinirComportamentoTelemetria(intervaloEnvioTelemetriaVeiculo, intervaloRegistroTelemetriaVeiculo);

            // When nothing changed, the command ends with no events and writes nothing.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Preparing the session comes before the unit of work is created, so a throw here
            // leaves no unit of work open.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The two saves share one context, and Commit follows only after both have
                // returned.
                await repositorioVeiculo.Salvar(veiculo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event reports the request's intervals as given, not the converted values.
            return Resultado.Evento(new Eventos.ComportamentoTelemetriaVeiculoAlterado(request.Identidade, request.NovoIntervaloEnvioTelemetriaVeiculo, request.NovoIntervaloRegistroTelemetriaVeiculo));
        }
    }
}
