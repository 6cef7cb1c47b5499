/*
 * Applies new stop-entry time, stop-exit time and minimum stop-entry speed values to a stored
 * vehicle. Handle restores the vehicle by identity, turns each value present in the request into
 * seconds or kilometres per hour, and asks the vehicle to apply them. If the vehicle reports a
 * change, a synchronization session is prepared from the request, and the vehicle and the session
 * are saved together in one unit of work and committed; otherwise nothing is written.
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
using Speed = Solribex.Mathematics.Model.Dimensions.Speed.KilometrePerHour;
using Time = Solribex.Mathematics.Model.Dimensions.Time.Second;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    internal sealed class CasoUsoAlterarComportamentoAtividadeVeiculo : CommandHandler<AlterarComportamentoAtividadeVeiculo>
    {
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarComportamentoAtividadeVeiculo(RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador, ProvedorComandosSincronizacaoVeiculo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(AlterarComportamentoAtividadeVeiculo request, CancellationToken cancellationToken)
        {
            var veiculo = await repositorioVeiculo.Restaurar(new IdentidadeVeiculo(request.Identidade), cancellationToken).NoSync();

            // A missing vehicle yields a not-found event before any conversion or synchronization
            // takes place.
            if (veiculo == null)
                return Resultado.Evento(new Eventos.VeiculoNaoEncontrado(request.Identidade));

            // Each value is wrapped only when present, so a request carrying just one value still
            // passes the other two to the vehicle as null.
            Time? tempoEntraParadaVeiculo = request.NovoTempoEntrarParada != null ? new Time(request.NovoTempoEntrarParada.Value) : default(Time?);
            Time? tempoSairParadaVeiculo = request.NovoTempoSairParada != null ? new Time(request.NovoTempoSairParada.Value) : default(Time?);
            Speed? velocidadeMinimaParaEntrarParadaVeiculo = request.NovaVelocidadeMinimaEntrarParada != null ? new Speed(request.NovaVelocidadeMinimaEntrarParada.Value) : default(Speed?);

            var eventos = veiculo.DefinirComportamentoAtividade(tempoEntraParadaVeiculo, tempoSairParadaVeiculo, velocidadeMinimaParaEntrarParadaVeiculo);

            // No change reported by the vehicle means an empty result with no session and no save.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The session is built from the request's commands before the unit of work exists, so
            // a failure here opens nothing.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Vehicle and session share the unit of work's context; Commit runs only if both
                // saves complete.
                await repositorioVeiculo.Salvar(veiculo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event repeats the request's raw numbers, not the converted values.
            return Resultado.Evento(new Eventos.ComportamentoAtividadeVeiculoAlterado(request.Identidade, request.NovoTempoEntrarParada, request.NovoTempoSairParada, request.NovaVelocidadeMinimaEntrarParada));
        }
    }
}
