/*
 * Removes one sensor from a product application, found by its product-application identity and its
 * sensor-event identity. Handle restores the aggregate, returns a not-found event when it is
 * absent, and otherwise removes it and saves the synchronization commands built from the request
 * in one unit of work. The removal event carries the name and number the sensor had before
 * removal.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao
{
    using Estrutura.Modelo.ModuloConfiguracaoOperacao;
    using Estrutura.Modelo.ModuloEvento;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao;
    using Modelo.ModuloConfiguracaoOperacao.AgregadoSensorProdutoAplicacao;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Aplicacao;
    using Mensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao.Eventos;

    /// <summary>
    /// Cado de uso para Descadastrar um <see cref="SensorProdutoAplicacao"/>
    /// </summary>
    internal sealed class CasoUsoDescadastrarSensorProdutoAplicacao : CommandHandler<DescadastrarSensorProdutoAplicacao>
    {
        private readonly Bus bus;
        private readonly RepositorioSensorProdutoAplicacao repositorioSensorProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="bus">Serviço capaz de publicar eventos</param>
        /// <param name="repositorioSensorProdutoAplicacao">Repositório de onde podem vir e ir dados do <see cref="SensorProdutoAplicacao"/></param>
        /// <param name="sincronizador">Serviço capaz de sincronizar dados do Sensor com o modulo de software</param>
        /// <param name="comandosSincronizacao">Serviço capaz de gerar comandos de sincronização para os serviços de Sincronizador</param>
        /// <param name="unitOfWorkFactory">Fabrica de unidades de trabalho para persistir o agregado <see cref="SensorProdutoAplicacao"/></param>
        public CasoUsoDescadastrarSensorProdutoAplicacao(
            Bus bus,
            RepositorioSensorProdutoAplicacao repositorioSensorProdutoAplicacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorProdutoAplicacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioSensorProdutoAplicacao = repositorioSensorProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarSensorProdutoAplicacao request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeSensorProdutoAplicacao(
                new IdentidadeProdutoAplicacao(request.IdentidadeProdutoAplicacao),
                new IdentidadeEventoSensor(request.IdentidadeEventoSensor));

            // The aggregate is restored rather than merely checked for existence, because Remover
            // needs the instance and the final event needs its name and number.
            var sensorProdutoAplicacao = await repositorioSensorProdutoAplicacao.Restaurar(identidade, cancellationToken).NoSync();

            if (sensorProdutoAplicacao == null)
            {
                // A missing sensor yields SensorProdutoAplicacaoNaoEncontrado, and no
                // synchronization is created and nothing is written.
                return Resultado.Evento(new Mensagens.SensorProdutoAplicacaoNaoEncontrado(request.IdentidadeProdutoAplicacao, request.IdentidadeEventoSensor));
            }

            // Synchronization for the removal is initialized from the request before the unit of
            // work opens, so the removal and its synchronization are written through the same
            // context.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Remover and the synchronization Salvar share unitOfWork.Context, so both are
                // part of the single Commit; an exception before Commit leaves the using block
                // without it.
                await repositorioSensorProdutoAplicacao.Remover(sensorProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // Name and number are read from the instance loaded before removal, so the event
            // reports the stored values even though the request carries only the two identities.
            return Resultado.Evento(new Mensagens.SensorProdutoAplicacaoDescadastrado(
                request.IdentidadeProdutoAplicacao,
                request.IdentidadeEventoSensor,
                sensorProdutoAplicacao.Nome.Valor,
                sensorProdutoAplicacao.NumeroSensor.Valor));
        }
    }
}
