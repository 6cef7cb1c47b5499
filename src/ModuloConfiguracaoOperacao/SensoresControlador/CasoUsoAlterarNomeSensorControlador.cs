/*
 * Renames one controller sensor, which is found by the controller identity and sensor-event
 * identity in the request. The handler restores the aggregate and asks it to change its name. Only
 * when that gives a real change does it check that the new name is unique. Each failure returns a
 * single event and stops there. On success, the sync commands built from the request and the
 * updated aggregate are written in one unit of work, and a renamed event built from the request's
 * values is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresControlador
{
    internal sealed class CasoUsoAlterarNomeSensorControlador : CommandHandler<AlterarNomeSensorControlador>
    {
        private readonly RepositorioSensorControlador repositorioSensorControlador;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeSensorControlador(RepositorioSensorControlador repositorioSensorControlador, Sincronizador sincronizador, ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao, Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorControlador = repositorioSensorControlador;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeSensorControlador request, CancellationToken cancellationToken)
        {
            IdentidadeControlador identidadeControlador = new IdentidadeControlador(request.IdentidadeControlador);
            IdentidadeEventoSensor identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);

            // The two identities together form the composite key. A null result means the sensor
            // was not found, and this is returned as an event rather than thrown.
            SensorControlador sensorControlador = await repositorioSensorControlador.Restaurar(new IdentidadeSensorControlador(identidadeControlador, identidadeEventoSensor), cancellationToken).NoSync();
            if (sensorControlador == null)
            {
                return Resultado.Evento(new SensorControladorNaoEncontrado(request.IdentidadeControlador, request.IdentidadeEventoSensor));
            }

            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);
            DomainEventCollection eventos = sensorControlador.AlterarNome(nomeEntidade);
            // An unchanged name ends the handler with no events and no write. Returning before the
            // uniqueness query stops a request that repeats the current name from being reported
            // as a duplicate by a name query that would match this same sensor.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The aggregate has already been renamed in memory by this point. If the name is
            // taken, it is left unsaved and the duplicate-name event is returned.
            if (await repositorioSensorControlador.NomeExiste(nomeEntidade, cancellationToken).NoSync())
                return Resultado.Evento(new NomeSensorControladorJaExiste(nomeEntidade.Valor));

            // Sync commands are prepared before the unit of work opens, so only the two saves
            // below run inside it.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The aggregate and the sync record are saved through the same context. Commit is
            // reached only if both saves complete without throwing.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorControlador.Salvar(sensorControlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeSensorControladorAlterado(request.IdentidadeControlador, request.IdentidadeEventoSensor, request.NovoNome));
        }
    }
}
