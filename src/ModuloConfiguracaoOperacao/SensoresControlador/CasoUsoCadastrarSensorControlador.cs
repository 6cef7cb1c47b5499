/*
 * Registers a new sensor under a controller for a given sensor event. Raw name and number become
 * value objects first. The checks then run in a fixed order: name uniqueness, then the controller
 * exists, then the sensor event exists. The first failure returns its event and stops. When all
 * three pass, a private overload builds the new aggregate, initialises the sync commands from the
 * request, and adds both in one unit of work. It then returns a registered event built from the
 * stored aggregate's values.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresControlador.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresControlador
{
    internal sealed class CasoUsoCadastrarSensorControlador : CommandHandler<CadastrarSensorControlador>
    {
        private readonly RepositorioSensorControlador repositorioSensorControlador;
        private readonly RepositorioControlador repositorioControlador;
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarSensorControlador(RepositorioSensorControlador repositorioSensorControlador, RepositorioControlador repositorioControlador, RepositorioEventoSensor repositorioEventoSensor, Sincronizador sincronizador, ProvedorComandosSincronizacaoSensorControlador comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorControlador = repositorioSensorControlador;
            this.repositorioControlador = repositorioControlador;
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarSensorControlador request, CancellationToken cancellationToken)
        {
            // The name and number are converted once, before any query. The same value objects are
            // used by both the name check and the new aggregate.
            Atributos atributos = new Atributos(request.Nome, request.NumeroSensor);

            // A null from PreValidacao means no error was found. Any non-null sequence is returned
            // to the caller unchanged.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            // The controller is looked up only after the name check. A request that has both a
            // taken name and an unknown controller therefore reports the duplicate name.
            IdentidadeControlador identidadeControlador = new IdentidadeControlador(request.IdentidadeControlador);
            bool controladorConfiguracaoFoiEncontrada = await repositorioControlador.Existe(identidadeControlador, cancellationToken).NoSync();
            if (!controladorConfiguracaoFoiEncontrada)
                return Resultado.Evento(new ControladorNaoEncontrado(request.IdentidadeControlador));

            // The sensor event is checked last. Its identity and the controller identity later
            // form the new sensor's composite key.
            IdentidadeEventoSensor identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            bool eventoSensorFoiEncontrado = await repositorioEventoSensor.Existe(identidadeEventoSensor, cancellationToken).NoSync();
            if (!eventoSensorFoiEncontrado)
                return Resultado.Evento(new EventoSensorNaoEncontrado(request.IdentidadeEventoSensor));

            IdentidadeSensorControlador identidade = new IdentidadeSensorControlador(identidadeControlador, identidadeEventoSensor);
            // Control passes to the private overload only after all three checks have succeeded.
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns a one-event sequence if another sensor already has this name, and null
        /// otherwise. The caller treats the null as success.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioSensorControlador.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeSensorControladorJaExiste(atributos.Nome.Valor));
            return null;
        }

        /// <summary>
        /// Creates the aggregate and persists it together with its sync record. There is no further
        /// validation here, so it relies on the caller's checks having passed.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeSensorControlador identidade, CadastrarSensorControlador request, Atributos atributos, CancellationToken cancellationToken)
        {
            SensorControlador sensorControlador = new SensorControlador(identidade, atributos.Nome, atributos.NumeroSensor);

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            { 
                await unitOfWork.Begin().NoSync();
                // Adicionar is used here because this is a new aggregate, whereas the change and
                // removal handlers work on a restored one. The sync record goes into the same
                // context, and Commit follows only if both calls complete.
                await repositorioSensorControlador.Adicionar(sensorControlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Every field of the event is read from the aggregate's value objects rather than from
            // the raw request.
            return Resultado.Evento(new SensorControladorCadastrado(sensorControlador.Identidade.Controlador.Valor, sensorControlador.Identidade.EventoSensor.Valor, sensorControlador.Nome.Valor, sensorControlador.NumeroSensor.Valor));
        }

        /// <summary>
        /// A private, immutable pair that holds the converted name and number. It lets the values
        /// built once in Handle be passed to PreValidacao and to the overload together.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly NumeroSensor NumeroSensor;

            public Atributos(string nome, int numeroSensor)
            {
                Nome = new NomeEntidade(nome);
                NumeroSensor = new NumeroSensor(numeroSensor);
            }
        }
    }
}
