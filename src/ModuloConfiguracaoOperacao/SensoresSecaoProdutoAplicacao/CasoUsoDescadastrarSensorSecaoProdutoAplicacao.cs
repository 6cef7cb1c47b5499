/*
 * Removes the sensor that links one product-application section to one event sensor. Handle
 * restores the aggregate by that identity pair and answers with a not-found event when there is
 * none. Otherwise it removes the aggregate and saves synchronization records built from the
 * request in one unit of work. The removal event reports the name and number read from the loaded
 * aggregate rather than from the request.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao
{
    internal sealed class CasoUsoDescadastrarSensorSecaoProdutoAplicacao : CommandHandler<DescadastrarSensorSecaoProdutoAplicacao>
    {
        private readonly Bus bus;
        private readonly RepositorioSensorSecaoProdutoAplicacao repositorioSensorSecaoProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarSensorSecaoProdutoAplicacao(
            Bus bus,
            RepositorioSensorSecaoProdutoAplicacao repositorioSensorSecaoProdutoAplicacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioSensorSecaoProdutoAplicacao = repositorioSensorSecaoProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(DescadastrarSensorSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            // Both raw request identities are wrapped and combined into the composite key that
            // Restaurar expects.
            var identidade = new IdentidadeSensorSecaoProdutoAplicacao(new IdentidadeSecaoProdutoAplicacao(request.IdentidadeSecaoProdutoAplicacao), new IdentidadeEventoSensor(request.IdentidadeEventoSensor));
            SensorSecaoProdutoAplicacao sensorSecaoProdutoAplicacao = await repositorioSensorSecaoProdutoAplicacao.Restaurar(identidade, cancellationToken).NoSync();

            // A null result means there is nothing to remove, so no synchronization is prepared
            // and no transaction is opened.
            if (sensorSecaoProdutoAplicacao == null)
            {
                return Resultado.Evento(new SensorSecaoProdutoAplicacaoNaoEncontrado(request.IdentidadeSecaoProdutoAplicacao, request.IdentidadeEventoSensor));
            }

            // The commands are built only after the sensor is known to exist, and before any
            // transaction begins.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Remover and the synchronization save share one context, so the removal and its
            // synchronization records are committed together by Commit.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorSecaoProdutoAplicacao.Remover(sensorSecaoProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Nome and NumeroSensor come from the instance loaded before Remover ran, so the event
            // describes the sensor that was removed.
            return Resultado.Evento(new SensorSecaoProdutoAplicacaoDescadastrado(request.IdentidadeSecaoProdutoAplicacao, request.IdentidadeEventoSensor, sensorSecaoProdutoAplicacao.Nome.Valor, sensorSecaoProdutoAplicacao.NumeroSensor.Valor));
        }
    }
}
