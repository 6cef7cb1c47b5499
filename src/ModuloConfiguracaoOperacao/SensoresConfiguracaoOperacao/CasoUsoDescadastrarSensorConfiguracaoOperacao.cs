/*
 * Removes a sensor from an operation configuration. The handler restores the existing aggregate by
 * its pair of configuration and event sensor identities and returns a not-found event when it is
 * absent. Otherwise it removes the aggregate and saves a synchronization record built from the
 * request in one unit of work. The resulting event carries the removed sensor's name and number,
 * read from the restored aggregate.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao
{
    internal sealed class CasoUsoDescadastrarSensorConfiguracaoOperacao : CommandHandler<DescadastrarSensorConfiguracaoOperacao>
    {
        private readonly Bus bus;
        private readonly RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorConfiguracaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarSensorConfiguracaoOperacao(Bus bus,
            RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorConfiguracaoOperacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioSensorConfiguracaoOperacao = repositorioSensorConfiguracaoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Yields either a not-found event or a single unregistered event; there is no no-change
        /// case.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarSensorConfiguracaoOperacao request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeSensorConfiguracaoOperacao(new IdentidadeConfiguracaoOperacao(request.IdentidadeConfiguracaoOperacao), 
                new IdentidadeEventoSensor(request.IdentidadeEventoSensor));

            // The aggregate is restored, not just checked for existence, because Remover takes the
            // aggregate and the final event needs its name and number.
            var sensorConfiguracaoOperacao = await repositorioSensorConfiguracaoOperacao.Restaurar(
                identidade,
                cancellationToken).NoSync();

            if (sensorConfiguracaoOperacao == null)
            {
                return Resultado.Evento(new SensorConfiguracaoOperacaoNaoEncontrado(
                    request.IdentidadeConfiguracaoOperacao,
                    request.IdentidadeEventoSensor));
            }

            // The synchronization commands come from the request and are initialized before the
            // unit of work opens.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Removal and the synchronization save share unitOfWork.Context, and Commit runs only
            // after both complete.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorConfiguracaoOperacao.Remover(sensorConfiguracaoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Name and number are taken from the aggregate loaded before removal, since the
            // request carries only the two identities.
            return Resultado.Evento(new SensorConfiguracaoOperacaoDescadastrado(
                request.IdentidadeConfiguracaoOperacao,
                request.IdentidadeEventoSensor,
                sensorConfiguracaoOperacao.Nome.Valor,
                sensorConfiguracaoOperacao.NumeroSensor.Valor));
        }
    }
}
