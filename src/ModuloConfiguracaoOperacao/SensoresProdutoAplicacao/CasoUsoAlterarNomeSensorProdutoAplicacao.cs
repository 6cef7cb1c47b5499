/*
 * Renames one sensor, found by its product-application identity and its sensor-event identity, and
 * stores the change together with the synchronization work it needs. Handle restores the aggregate
 * and applies the new name to it. It stops early when the sensor is missing, when nothing changed,
 * or when the name is already taken. Otherwise it saves the aggregate and the synchronization in
 * one unit of work.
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
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Mensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao.Eventos;

    /// <summary>
    /// Caso de uso para alterar o nome do <see cref="SensorProdutoAplicacao"/>
    /// </summary>
    internal sealed class CasoUsoAlterarNomeSensorProdutoAplicacao
        : CommandHandler<AlterarNomeSensorProdutoAplicacao>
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
        public CasoUsoAlterarNomeSensorProdutoAplicacao(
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeSensorProdutoAplicacao request, CancellationToken cancellationToken)
        {
            var identidadeProdutoAplicacao = new IdentidadeProdutoAplicacao(request.IdentidadeProdutoAplicacao);
            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            // The composite identity needs both parts, and a null result from Restaurar is how
            // this handler learns the sensor does not exist.
            var sensorProdutoAplicacao = await repositorioSensorProdutoAplicacao.Restaurar(new IdentidadeSensorProdutoAplicacao(identidadeProdutoAplicacao, identidadeEventoSensor), cancellationToken).NoSync();
            
            if (sensorProdutoAplicacao == null)
            {
                return Resultado.Evento(new Mensagens.SensorProdutoAplicacaoNaoEncontrado(request.IdentidadeProdutoAplicacao, request.IdentidadeEventoSensor));
            }

            var novoNome = new NomeEntidade(request.NovoNome);
            // AlterarNome changes the restored aggregate only in memory and returns the domain
            // events it raised; nothing is stored until Salvar below.
            var eventos = sensorProdutoAplicacao.AlterarNome(novoNome);

            // Renaming to the current name, for example from "A" to "A", yields
            // NenhumaAlteracaoFoiRealizada, so the handler returns no event and makes no
            // uniqueness check and no writes.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // This check runs after the no-change check, so keeping the same name is never
            // reported as a duplicate; on a duplicate the renamed aggregate is dropped without
            // being saved.
            if (await repositorioSensorProdutoAplicacao.NomeExiste(novoNome, cancellationToken).NoSync())
            {
                return Resultado.Evento(new Mensagens.NomeSensorProdutoAplicacaoJaExiste(novoNome.Valor));
            }

            // Synchronization is built from the request before the unit of work opens, and its
            // Salvar later writes into the same context as the aggregate, so one commit covers
            // both.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioSensorProdutoAplicacao.Salvar(sensorProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // If a Salvar throws, control leaves the using block before Commit, so neither
                // write is committed here.
                unitOfWork.Commit();
            }

            // The success event repeats the request values rather than reading them back from the
            // aggregate.
            return Resultado.Evento(new Mensagens.NomeSensorProdutoAplicacaoAlterado(request.IdentidadeProdutoAplicacao, request.IdentidadeEventoSensor, request.NovoNome));
        }
    }
}
