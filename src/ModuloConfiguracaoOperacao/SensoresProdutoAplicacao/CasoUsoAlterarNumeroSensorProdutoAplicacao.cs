/*
 * Changes the number of one sensor, found by its product-application identity and its sensor-event
 * identity. It works like the rename handler, but with no uniqueness check: it restores the
 * aggregate, applies the new number and stops when the sensor is missing or unchanged. Otherwise
 * it saves the aggregate and its synchronization in one unit of work.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao
{
    using Estrutura.Modelo;
    using Estrutura.Modelo.ModuloConfiguracaoOperacao;
    using Estrutura.Modelo.ModuloEvento;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao;
    using Modelo.ModuloConfiguracaoOperacao.AgregadoSensorProdutoAplicacao;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Mensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao.Eventos;

    /// <summary>
    /// Caso de uso para alterar o número do <see cref="SensorProdutoAplicacao"/>
    /// </summary>
    internal sealed class CasoUsoAlterarNumeroSensorProdutoAplicacao : CommandHandler<AlterarNumeroSensorProdutoAplicacao>
    {
        private readonly RepositorioSensorProdutoAplicacao repositorioSensorProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioSensorProdutoAplicacao">Repositório de onde pode vir e ir os dados do SensorProdutoAplicacao</param>
        /// <param name="sincronizador">Sincronizador capaz manipular a sincronização dos dados do Sensor com o modulo de software</param>
        /// <param name="unitOfWorkFactory">Fabrica para criar uma unidade de trabalho para salvar o agregado SensorProdutoAplicacao</param>
        /// <param name="comandosSincronizacao">Comandos capazes de gerar os casos de usos de sincronização de um Sensor</param>
        public CasoUsoAlterarNumeroSensorProdutoAplicacao(
            RepositorioSensorProdutoAplicacao repositorioSensorProdutoAplicacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorProdutoAplicacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorProdutoAplicacao = repositorioSensorProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNumeroSensorProdutoAplicacao request, CancellationToken cancellationToken)
        {
            var identidadeProdutoAplicacao = new IdentidadeProdutoAplicacao(request.IdentidadeProdutoAplicacao);
            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            // Restaurar returning null is the only way this handler detects a missing sensor, and
            // it answers with SensorProdutoAplicacaoNaoEncontrado carrying the raw request
            // identities.
            var sensorProdutoAplicacao = await repositorioSensorProdutoAplicacao.Restaurar(new IdentidadeSensorProdutoAplicacao(identidadeProdutoAplicacao, identidadeEventoSensor), cancellationToken).NoSync();

            if (sensorProdutoAplicacao == null)
            {
                return Resultado.Evento(new Mensagens.SensorProdutoAplicacaoNaoEncontrado(request.IdentidadeProdutoAplicacao, request.IdentidadeEventoSensor));
            }

            var numeroSensor = new NumeroSensor(request.NovoNumeroSensor);
            // AlterarNumeroSensor mutates the aggregate in memory and reports what it did through
            // the returned events; the repository is untouched until Salvar.
            var eventos = sensorProdutoAplicacao.AlterarNumeroSensor(numeroSensor);

            // Setting the number it already has, for example 3 to 3, produces
            // NenhumaAlteracaoFoiRealizada, so no synchronization is created and nothing is
            // written.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // The synchronization commands come from the request and are initialized before the
            // unit of work, then saved through the same context so the number change and its
            // synchronization commit together.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioSensorProdutoAplicacao.Salvar(sensorProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // An exception from either Salvar leaves the using block before Commit, so that
                // commit is skipped for both writes.
                unitOfWork.Commit();
            }

            // The event carries the requested number from the request, not a value read back from
            // the aggregate.
            return Resultado.Evento(new Mensagens.NumeroSensorProdutoAplicacaoAlterado(
                request.IdentidadeProdutoAplicacao, request.IdentidadeEventoSensor, request.NovoNumeroSensor));
        }
    }
}
