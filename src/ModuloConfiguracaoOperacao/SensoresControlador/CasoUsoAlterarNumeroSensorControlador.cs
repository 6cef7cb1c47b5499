/*
 * Changes the sensor number of one controller sensor, which is found by the controller identity
 * and sensor-event identity in the request. A missing sensor returns a not-found event, and a
 * number the aggregate reports as unchanged returns no events. Otherwise the updated aggregate and
 * the sync commands built from the request are saved in one unit of work, and a changed-number
 * event is returned. No uniqueness query for the new number is made here, so the aggregate's reply
 * alone decides whether anything is written.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresControlador
{
    internal sealed class CasoUsoAlterarNumeroSensorControlador : CommandHandler<AlterarNumeroSensorControlador>
    {
        private readonly RepositorioSensorControlador repositorioSensorControlador;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNumeroSensorControlador(RepositorioSensorControlador repositorioSensorControlador, Sincronizador sincronizador, ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao, Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorControlador = repositorioSensorControlador;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNumeroSensorControlador request, CancellationToken cancellationToken)
        {
            IdentidadeControlador identidadeControlador = new IdentidadeControlador(request.IdentidadeControlador);
            IdentidadeEventoSensor identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            
            // The composite identity is built from both request values. A null restore is reported
            // as an event, not an exception.
            SensorControlador sensorControlador = await repositorioSensorControlador.Restaurar(new IdentidadeSensorControlador(identidadeControlador, identidadeEventoSensor), cancellationToken).NoSync();
            if (sensorControlador == null)
            {
                return Resultado.Evento(new SensorControladorNaoEncontrado(request.IdentidadeControlador, request.IdentidadeEventoSensor));
            }

            NumeroSensor numeroSensor = new NumeroSensor(request.NovoNumeroSensor);
            DomainEventCollection eventos = sensorControlador.AlterarNumeroSensor(numeroSensor);
            // A NenhumaAlteracaoFoiRealizada event means the requested number is the same as the
            // current one. The handler then returns an empty result and writes neither the
            // aggregate nor any sync record.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The sync commands are created from the request itself, not from the aggregate, and
            // are initialised before the unit of work is opened.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Both saves share unitOfWork.Context. If either save throws, Commit is never called.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorControlador.Salvar(sensorControlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The returned event repeats the request's number as given, after the writes have been
            // committed.
            return Resultado.Evento(new NumeroSensorControladorAlterado(request.IdentidadeControlador, request.IdentidadeEventoSensor, request.NovoNumeroSensor));
        }
    }
}
