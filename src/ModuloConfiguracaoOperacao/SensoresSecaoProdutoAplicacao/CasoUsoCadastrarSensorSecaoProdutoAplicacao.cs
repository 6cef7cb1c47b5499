/*
 * Registers a new sensor that links an existing product-application section to an existing event
 * sensor. The public Handle wraps the name and number in value objects once, through Atributos. It
 * then runs checks in a fixed order: name uniqueness, section existence, event-sensor existence.
 * The first failure is returned as an event. Only when all of them pass does the private Handle
 * overload build the aggregate. It adds the aggregate, together with synchronization records from
 * the request, in one unit of work.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao
{
    internal sealed class CasoUsoCadastrarSensorSecaoProdutoAplicacao : CommandHandler<CadastrarSensorSecaoProdutoAplicacao>
    {
        private readonly RepositorioSensorSecaoProdutoAplicacao repositorioSensorSecaoProdutoAplicacao;
        /// <summary>
        /// Used only to confirm that the section named in the request exists.
        /// </summary>
        private readonly RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao;
        /// <summary>
        /// Used only to confirm that the event sensor named in the request exists.
        /// </summary>
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarSensorSecaoProdutoAplicacao(
            RepositorioSensorSecaoProdutoAplicacao repositorioSensorSecaoProdutoAplicacao,
            RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao,
            RepositorioEventoSensor repositorioEventoSensor,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorSecaoProdutoAplicacao = repositorioSensorSecaoProdutoAplicacao;
            this.repositorioSecaoProdutoAplicacao = repositorioSecaoProdutoAplicacao;
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(CadastrarSensorSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            // The wrapped values are built once here and reused by both the name check and the
            // aggregate constructor.
            var atributos = new Atributos(request.Nome, request.NumeroSensor);

            // PreValidacao signals success with null, not an empty sequence. Any non-null result
            // is returned unchanged as the handler's answer.
            System.Collections.Generic.IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            var identidadeSecaoProdutoAplicacao = new IdentidadeSecaoProdutoAplicacao(request.IdentidadeSecaoProdutoAplicacao);
            // Because the name check runs first, a request with both a duplicate name and an
            // unknown section reports only the duplicate name.
            bool secaoProdutoAplicacaoFoiEncontrada = await repositorioSecaoProdutoAplicacao.Existe(identidadeSecaoProdutoAplicacao, cancellationToken).NoSync();

            if (!secaoProdutoAplicacaoFoiEncontrada) return Resultado.Evento(new SecaoProdutoAplicacaoNaoEncontrada(request.IdentidadeSecaoProdutoAplicacao));

            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            bool eventoSensorFoiEncontrado = await repositorioEventoSensor.Existe(identidadeEventoSensor, cancellationToken).NoSync();

            if (!eventoSensorFoiEncontrado) return Resultado.Evento(new EventoSensorNaoEncontrado(request.IdentidadeEventoSensor));

            // The new sensor's identity is the pair itself; no separate identifier is generated.
            var identidade = new IdentidadeSensorSecaoProdutoAplicacao(identidadeSecaoProdutoAplicacao, identidadeEventoSensor);

            // This calls the private overload, which is told apart by its parameter list and runs
            // only after every check has passed.
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns a one-event result when the name is already taken, and null otherwise. Only the
        /// name is passed to the repository.
        /// </summary>
        private async Task<System.Collections.Generic.IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioSensorSecaoProdutoAplicacao.NomeExiste(atributos.Nome, cancellationToken).NoSync();

            if (nomeFoiEncontrado) return Resultado.Evento(new NomeSensorSecaoProdutoAplicacaoJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(IdentidadeSensorSecaoProdutoAplicacao identidade, CadastrarSensorSecaoProdutoAplicacao request, Atributos atributos, CancellationToken cancellationToken)
        {
            var sensorSecaoProdutoAplicacao = new SensorSecaoProdutoAplicacao(identidade, atributos.Nome, atributos.NumeroSensor);
            // The synchronization is prepared before the unit of work opens, so a failure here
            // leaves nothing half-written.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Adicionar is used instead of Salvar because the sensor is new. It shares the context
            // with the synchronization records, so both are committed together, and a throw before
            // Commit leaves both uncommitted.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorSecaoProdutoAplicacao.Adicionar(sensorSecaoProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Unlike the inputs, the confirmation reads every value back from the aggregate's own
            // value objects through Valor.
            return Resultado.Evento(new SensorSecaoProdutoAplicacaoCadastrado(sensorSecaoProdutoAplicacao.Identidade.SecaoProdutoAplicacao.Valor, sensorSecaoProdutoAplicacao.Identidade.EventoSensor.Valor, sensorSecaoProdutoAplicacao.Nome.Valor, sensorSecaoProdutoAplicacao.NumeroSensor.Valor));
        }

        /// <summary>
        /// A readonly struct that pairs the two wrapped inputs so they travel between the methods
        /// as one value. Its constructor is where this handler turns the raw request string and
        /// integer into NomeEntidade and NumeroSensor.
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
