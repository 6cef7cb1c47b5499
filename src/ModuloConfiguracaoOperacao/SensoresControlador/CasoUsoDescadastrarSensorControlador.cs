/*
 * Removes one controller sensor, which is found by the controller identity and sensor-event
 * identity in the request. The aggregate is restored first, and a missing sensor returns a
 * not-found event with nothing written. Otherwise the sync commands are built from the request,
 * and the removal and the sync record are written in one unit of work. The returned removed event
 * carries the name and number of the removed sensor.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresControlador
{
    internal sealed class CasoUsoDescadastrarSensorControlador : CommandHandler<DescadastrarSensorControlador>
    {
        private readonly Bus bus;
        private readonly RepositorioSensorControlador repositorioSensorControlador;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarSensorControlador(Bus bus, RepositorioSensorControlador repositorioSensorControlador, Sincronizador sincronizador, ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioSensorControlador = repositorioSensorControlador;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarSensorControlador request, CancellationToken cancellationToken)
        {
            // Both request identities are wrapped and combined into the composite key used to
            // restore the sensor.
            IdentidadeSensorControlador identidade = new IdentidadeSensorControlador(new IdentidadeControlador(request.IdentidadeControlador), new IdentidadeEventoSensor(request.IdentidadeEventoSensor));

            // The aggregate must be restored before removal, both to confirm that it exists and to
            // supply its name and number for the result.
            SensorControlador sensorControlador = await repositorioSensorControlador.Restaurar(identidade, cancellationToken).NoSync();
            if (sensorControlador == null)
            { 
                return Resultado.Evento(new SensorControladorNaoEncontrado(request.IdentidadeControlador, request.IdentidadeEventoSensor));
            }

            // The sync commands are initialised before the unit of work opens, as in the other
            // handlers.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The removal and the sync record share one context. Commit is not reached if either
            // call throws.
            using(var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorControlador.Remover(sensorControlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The name and number come from the aggregate loaded before removal, since the request
            // supplies only the two identities.
            return Resultado.Evento(new SensorControladorDescadastrado(request.IdentidadeControlador, request.IdentidadeEventoSensor, sensorControlador.Nome.Valor, sensorControlador.NumeroSensor.Valor));
        }
    }
}
