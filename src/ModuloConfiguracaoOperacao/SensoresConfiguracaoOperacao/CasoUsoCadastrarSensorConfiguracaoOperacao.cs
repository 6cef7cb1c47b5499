/*
 * Registers a new sensor for an operation configuration. The request's name and number are first
 * wrapped in value objects. The handler then runs a sequence of guards: name uniqueness, existence
 * of the operation configuration, and existence of the event sensor. Only when all guards pass
 * does it build the aggregate. The private Handle overload creates the aggregate, then adds it to
 * the repository along with a synchronization record built from the request, all inside one unit
 * of work. The resulting event is filled from the created aggregate.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using SensorModel = Solribex.Capacidade.Dominio.Estrutura.Modelo.NumeroSensor;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresConfiguracaoOperacao
{
    internal sealed class CasoUsoCadastrarSensorConfiguracaoOperacao : CommandHandler<CadastrarSensorConfiguracaoOperacao>
    {
        private readonly RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao;
        private readonly RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao;
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorConfiguracaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarSensorConfiguracaoOperacao(RepositorioSensorConfiguracaoOperacao repositorioSensorConfiguracaoOperacao,
            RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao,
            RepositorioEventoSensor repositorioEventoSensor,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorConfiguracaoOperacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorConfiguracaoOperacao = repositorioSensorConfiguracaoOperacao;
            this.repositorioConfiguracaoOperacao = repositorioConfiguracaoOperacao;
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The guards run in a fixed order and the first failure wins. For example, a duplicate
        /// name paired with a missing configuration reports only the duplicate name.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarSensorConfiguracaoOperacao request, CancellationToken cancellationToken)
        {
            // The value objects are built before any repository query, so the rest of the flow
            // works with NomeEntidade and the number model rather than raw strings and integers.
            var atributos = new Atributos(request.Nome, request.NumeroSensor);

            // A null result means the pre-validation found nothing wrong. Any other value is the
            // error event list, returned unchanged.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            var identidadeConfiguracaoOperacao = new IdentidadeConfiguracaoOperacao(request.IdentidadeConfiguracaoOperacao);
            var configuracaoOperacaoFoiEncontrada = await repositorioConfiguracaoOperacao
                .Existe(identidadeConfiguracaoOperacao, cancellationToken).NoSync();

            // The configuration is only tested for existence, not loaded, because the new
            // aggregate needs just its identity.
            if (!configuracaoOperacaoFoiEncontrada)
                return Resultado.Evento(new ConfiguracaoOperacaoNaoEncontrada(request.IdentidadeConfiguracaoOperacao));

            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);

            var eventoSensorFoiEncontrado = await repositorioEventoSensor.Existe(identidadeEventoSensor, cancellationToken).NoSync();

            // The same existence-only check applies to the event sensor.
            if (!eventoSensorFoiEncontrado)
                return Resultado.Evento(new EventoSensorNaoEncontrado(request.IdentidadeEventoSensor));

            // The composite identity is formed only from the two identities just confirmed to
            // exist.
            var identidade = new IdentidadeSensorConfiguracaoOperacao(identidadeConfiguracaoOperacao, identidadeEventoSensor);
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null when the name is free, and otherwise a single duplicate-name event.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioSensorConfiguracaoOperacao.NomeExiste(atributos.Nome, cancellationToken).NoSync();

            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeSensorConfiguracaoOperacaoJaExiste(atributos.Nome.Valor));

            return null;
        }

        /// <summary>
        /// This overload runs only after every guard has passed. It differs from the public Handle
        /// by taking the already-built identity and attributes.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeSensorConfiguracaoOperacao identidade,
            CadastrarSensorConfiguracaoOperacao request,
            Atributos atributos,
            CancellationToken cancellationToken)
        {
            var sensorConfiguracaoOperacao = new SensorConfiguracaoOperacao(identidade,
                atributos.Nome,
                atributos.NumeroSensor);

            // Synchronization is initialized from the original request before the unit of work
            // opens.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Adicionar and the synchronization save share unitOfWork.Context, and Commit follows
            // both.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorConfiguracaoOperacao.Adicionar(sensorConfiguracaoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event values are read back from the new aggregate rather than the request, so
            // they reflect the stored value objects.
            return Resultado.Evento(new SensorConfiguracaoOperacaoCadastrado(
                sensorConfiguracaoOperacao.Identidade.ConfiguracaoOperacao.Valor,
                sensorConfiguracaoOperacao.Identidade.EventoSensor.Valor,
                sensorConfiguracaoOperacao.Nome.Valor,
                sensorConfiguracaoOperacao.NumeroSensor.Valor));
        }

        /// <summary>
        /// Holds the two value objects built once from the request. The same instances are used for
        /// validation and for constructing the aggregate.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly SensorModel NumeroSensor;
            
            public Atributos(string nome,
                int numeroSensor)
            {
                Nome = new NomeEntidade(nome);
                NumeroSensor = new SensorModel(numeroSensor);
            }
        }
    }
}
