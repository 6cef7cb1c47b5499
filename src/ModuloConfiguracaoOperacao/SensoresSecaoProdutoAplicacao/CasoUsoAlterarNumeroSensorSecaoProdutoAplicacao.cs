/*
 * Changes the sensor number of one sensor attached to a product-application section. It follows
 * the same flow as the rename use case. It restores the aggregate by the pair of section and
 * event-sensor identities and lets the aggregate apply the change. It stops early when the
 * aggregate reports nothing changed. Otherwise it persists the aggregate together with
 * synchronization records built from the request in one unit of work. Results are event messages:
 * not found, no events, or the number-changed confirmation.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao
{
    internal sealed class CasoUsoAlterarNumeroSensorSecaoProdutoAplicacao : CommandHandler<AlterarNumeroSensorSecaoProdutoAplicacao>
    {
        private readonly RepositorioSensorSecaoProdutoAplicacao repositorioSensorSecaoProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNumeroSensorSecaoProdutoAplicacao(
            RepositorioSensorSecaoProdutoAplicacao repositorioSensorSecaoProdutoAplicacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorSecaoProdutoAplicacao = repositorioSensorSecaoProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(AlterarNumeroSensorSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            var identidadeSecaoProdutoAplicacao = new IdentidadeSecaoProdutoAplicacao(request.IdentidadeSecaoProdutoAplicacao);
            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            // A null result means no sensor exists for that identity pair, and the not-found event
            // carries the two raw identity values from the request.
            SensorSecaoProdutoAplicacao sensorSecaoProdutoAplicacao = await repositorioSensorSecaoProdutoAplicacao.Restaurar(new IdentidadeSensorSecaoProdutoAplicacao(identidadeSecaoProdutoAplicacao, identidadeEventoSensor), cancellationToken).NoSync();

            if (sensorSecaoProdutoAplicacao == null)
            {
                return Resultado.Evento(new SensorSecaoProdutoAplicacaoNaoEncontrado(request.IdentidadeSecaoProdutoAplicacao, request.IdentidadeEventoSensor));
            }

            // The request's integer is wrapped in NumeroSensor before it reaches the aggregate.
            var numeroSensor = new NumeroSensor(request.NovoNumeroSensor);

            // The change happens only in memory; the early returns below discard it without
            // writing.
            DomainEventCollection eventos = sensorSecaoProdutoAplicacao.AlterarNumeroSensor(numeroSensor);

            // When the aggregate's events include NenhumaAlteracaoFoiRealizada, the handler
            // returns an empty result. It skips both the synchronization setup and the database
            // write.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // The provider receives the whole request, and the commands are prepared before any
            // transaction begins.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Salvar and the synchronization save share one context, so both are committed
            // together by the single Commit call.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorSecaoProdutoAplicacao.Salvar(sensorSecaoProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The confirmation is built from the request values, not read back from the aggregate.
            return Resultado.Evento(new NumeroSensorSecaoProdutoAplicacaoAlterado(request.IdentidadeSecaoProdutoAplicacao, request.IdentidadeEventoSensor, request.NovoNumeroSensor));
        }
    }
}
