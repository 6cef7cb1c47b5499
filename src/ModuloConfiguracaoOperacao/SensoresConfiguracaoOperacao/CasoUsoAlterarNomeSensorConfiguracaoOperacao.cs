/*
 * Renames a sensor within an operation configuration. The handler restores the sensor aggregate by
 * its pair of configuration and event sensor identities and lets the aggregate apply the new name.
 * It then rejects a name already in use, and only then saves the aggregate together with a
 * synchronization record in one unit of work. Each early exit returns a single event explaining
 * why nothing was stored.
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

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao
{
    internal sealed class CasoUsoAlterarNomeSensorConfiguracaoOperacao : CommandHandler<AlterarNomeSensorConfiguracaoOperacao>
    {
        private readonly RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorConfiguracaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeSensorConfiguracaoOperacao(RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao,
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
        /// Yields one of three events: not found, duplicate name, or renamed. An unchanged name
        /// yields the empty result and writes nothing.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(global::Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao.AlterarNomeSensorConfiguracaoOperacao request, CancellationToken cancellationToken)
        {
            var identidadeConfiguracaoOperacao = new IdentidadeConfiguracaoOperacao(request.IdentidadeConfiguracaoOperacao);
            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);

            var sensorConfiguracaoOperacao = await repositorioSensorConfiguracaoOperacao.Restaurar(new IdentidadeSensorConfiguracaoOperacao(
                identidadeConfiguracaoOperacao,
                identidadeEventoSensor), cancellationToken).NoSync();

            // A null from Restaurar means no sensor exists for this pair of identities.
            if (sensorConfiguracaoOperacao == null)
            {
                return Resultado.Evento(new SensorConfiguracaoOperacaoNaoEncontrado(request.IdentidadeConfiguracaoOperacao, request.IdentidadeEventoSensor));
            }

            var novoNome = new NomeEntidade(request.NovoNome);

            var eventos = sensorConfiguracaoOperacao.AlterarNome(novoNome);

            // The no-change case is tested before the uniqueness query. This way the repository is
            // only asked about a name that differs from the current one, and a no-op never
            // initializes synchronization.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The aggregate already holds the new name in memory here, but returning skips Salvar,
            // so that name is never stored.
            if(await repositorioSensorConfiguracaoOperacao.NomeExiste(novoNome, cancellationToken).NoSync())
                return Resultado.Evento(new NomeSensorConfiguracaoOperacaoJaExiste(novoNome.Valor));

            // The synchronization commands are built from the request, and they are initialized
            // before the unit of work opens.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Both saves share unitOfWork.Context, and Commit is reached only after both complete.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorConfiguracaoOperacao.Salvar(sensorConfiguracaoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeSensorConfiguracaoOperacaoAlterado(request.IdentidadeConfiguracaoOperacao, request.IdentidadeEventoSensor, request.NovoNome));
        }
    }
}
