/*
 * Changes the sensor number of a sensor within an operation configuration. The sensor aggregate is
 * restored by its pair of configuration and event sensor identities, and the aggregate applies the
 * new number. Only a real change is persisted: the aggregate and a synchronization record built
 * from the request are saved in one unit of work. Unlike the rename flow, no uniqueness query is
 * made for the new value before saving.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using SensorModel = Solribex.Capacidade.Dominio.Estrutura.Modelo.NumeroSensor;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao
{
    internal sealed class CasoUsoAlterarNumeroSensorConfiguracaoOperacao : CommandHandler<Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao.AlterarNumeroSensorConfiguracaoOperacao>
    {
        private readonly RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorConfiguracaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNumeroSensorConfiguracaoOperacao(RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorConfiguracaoOperacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorConfiguracaoOperacao = repositorioSensorConfiguracaoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Yields either a not-found event, the empty result for an unchanged number, or a single
        /// changed event carrying the request values.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarNumeroSensorConfiguracaoOperacao request, CancellationToken cancellationToken)
        {
            var identidadeConfiguracaoOperacao = new IdentidadeConfiguracaoOperacao(request.IdentidadeConfiguracaoOperacao);
            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);

            var sensorConfiguracaoOperacao = await repositorioSensorConfiguracaoOperacao.Restaurar(new IdentidadeSensorConfiguracaoOperacao(
                identidadeConfiguracaoOperacao,
                identidadeEventoSensor), cancellationToken).NoSync();

            // A null from Restaurar means no sensor exists for this configuration and event sensor
            // pair, so nothing is loaded or written.
            if (sensorConfiguracaoOperacao == null)
            {
                return Resultado.Evento(new SensorConfiguracaoOperacaoNaoEncontrado(request.IdentidadeConfiguracaoOperacao, request.IdentidadeEventoSensor));
            }

            // SensorModel is the alias for the number value object. The request's integer is
            // wrapped here before it reaches the aggregate.
            var numeroSensor = new SensorModel(request.NovoNumeroSensor);

            var eventos = sensorConfiguracaoOperacao.AlterarNumeroSensor(numeroSensor);

            // Suppose the aggregate reports NenhumaAlteracaoFoiRealizada, as when a request
            // repeats the current number. The handler then returns before any synchronization or
            // persistence work.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The commands are derived from the request rather than from the modified aggregate.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The aggregate and the synchronization record are saved through the same context, and
            // Commit runs only after both saves finish.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorConfiguracaoOperacao.Salvar(sensorConfiguracaoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NumeroSensorConfiguracaoOperacaoAlterado(request.IdentidadeConfiguracaoOperacao, request.IdentidadeEventoSensor, request.NovoNumeroSensor));
        }
    }
}
