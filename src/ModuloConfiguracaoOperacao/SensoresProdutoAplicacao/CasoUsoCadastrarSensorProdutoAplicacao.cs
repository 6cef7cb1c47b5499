/*
 * Registers a new sensor for a product application and a sensor event, after checking that its
 * name is free and that both referenced records exist. The public Handle turns the raw name and
 * number into value objects once, runs the checks in a fixed order and returns at the first
 * failure. The private Handle overload then builds the aggregate and adds it together with its
 * synchronization in one unit of work.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao
{
    using Estrutura.Modelo;
    using Estrutura.Modelo.ModuloConfiguracaoOperacao;
    using Estrutura.Modelo.ModuloEvento;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao;
    using Modelo.ModuloConfiguracaoOperacao.AgregadoSensorProdutoAplicacao;
    using Modelo.ModuloEvento.AgregadoEventoSensor;
    using Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SensoresProdutoAplicacao.Eventos;
    using MensagensProdutosAplicacao = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao.Eventos;
    using MensagensEventosSensor = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;

    /// <summary>
    /// Caso de uso para Cadastrar um <see cref="SensorProdutoAplicacao"/> 
    /// </summary>
    internal sealed class CasoUsoCadastrarSensorProdutoAplicacao : CommandHandler<CadastrarSensorProdutoAplicacao>
    {
        /// <summary>
        /// Holds the name and number already converted to value objects, so the pre-validation and
        /// the aggregate construction both use the same converted instances.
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

        private readonly RepositorioSensorProdutoAplicacao repositorioSensorProdutoAplicacao;
        private readonly RepositorioProdutoAplicacao repositorioProdutoAplicacao;
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        /// <summary>
        /// Construtor padrão
        /// </summary>
        /// <param name="repositorioSensorProdutoAplicacao">Repositório de onde podem vir e ir dados do <see cref="SensorProdutoAplicacao"/></param>
        /// <param name="repositorioProdutoAplicacao">Repositório apenas leitura de onde podem vir dados de <see cref="ProdutoAplicacao"/></param>
        /// <param name="repositorioEventoSensor">Repositório apenas leitura de onde podem vir dados de <see cref="EventoSensor"/></param>
        /// <param name="sincronizador">Serviço capaz de sincronizar dados do Sensor com o modulo de software</param>
        /// <param name="comandosSincronizacao">Serviço capaz de gerar comandos de sincronização para os serviços de Sincronizador</param>
        /// <param name="unitOfWorkFactory">Fabrica de unidades de trabalho para persistir o agregado <see cref="SensorProdutoAplicacao"/></param>
        public CasoUsoCadastrarSensorProdutoAplicacao(
            RepositorioSensorProdutoAplicacao repositorioSensorProdutoAplicacao,
            RepositorioProdutoAplicacao repositorioProdutoAplicacao,
            RepositorioEventoSensor repositorioEventoSensor,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoSensorProdutoAplicacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSensorProdutoAplicacao = repositorioSensorProdutoAplicacao;
            this.repositorioProdutoAplicacao = repositorioProdutoAplicacao;
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The checks run in this order: name uniqueness, product application, then sensor event. A
        /// request with a duplicate name and a missing product application therefore reports only
        /// NomeSensorProdutoAplicacaoJaExiste.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarSensorProdutoAplicacao request, CancellationToken cancellationToken)
        {
            // Building the value objects happens before any repository call, so whatever their
            // constructors do with the raw name and number happens first.
            var atributos = new Atributos(request.Nome, request.NumeroSensor);

            // PreValidacao signals success with null and failure with a ready result, so the null
            // test here decides whether to continue.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidadeProdutoAplicacao = new IdentidadeProdutoAplicacao(request.IdentidadeProdutoAplicacao);
            // Existe only checks presence; the product-application aggregate itself is never
            // loaded by this handler.
            var produtoAplicacaoFoiEncontrado = await repositorioProdutoAplicacao.Existe(identidadeProdutoAplicacao, cancellationToken).NoSync();
            if (!produtoAplicacaoFoiEncontrado)
                return Resultado.Evento(new MensagensProdutosAplicacao.ProdutoAplicacaoNaoEncontrado(request.IdentidadeProdutoAplicacao));

            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            // The sensor-event check is likewise a presence test, and its failure event comes from
            // the sensor-event module's messages.
            var eventoSensorFoiEncontrado = await repositorioEventoSensor.Existe(identidadeEventoSensor, cancellationToken).NoSync();
            if (!eventoSensorFoiEncontrado)
                return Resultado.Evento(new MensagensEventosSensor.EventoSensorNaoEncontrado(request.IdentidadeEventoSensor));


            // The new sensor's identity is the pair of the two identities just checked, the same
            // composite key the other sensor handlers restore by.
            var identidade = new IdentidadeSensorProdutoAplicacao(identidadeProdutoAplicacao, identidadeEventoSensor);
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }
        /// <summary>
        /// Only the name uniqueness check lives here; returning null means no error was found.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(
            Atributos atributos,
            CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioSensorProdutoAplicacao.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new Eventos.NomeSensorProdutoAplicacaoJaExiste(atributos.Nome.Valor));

            return null;
        }
        /// <summary>
        /// The overload runs only after all checks passed, and it receives the already-built
        /// identity and attributes so it does not convert the request again.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeSensorProdutoAplicacao identidade,
            CadastrarSensorProdutoAplicacao request,
            Atributos atributos,
            CancellationToken cancellationToken)
        {
            var sensorProdutoAplicacao = new SensorProdutoAplicacao(
                identidade,
                atributos.Nome,
                atributos.NumeroSensor);

            // Synchronization commands are created from the registration request before the unit
            // of work opens, and are saved through the same context below.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Adicionar is used instead of Salvar because the aggregate is new; it and the
                // synchronization share one context so a single Commit covers both.
                await repositorioSensorProdutoAplicacao.Adicionar(sensorProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event values are read back from the new aggregate rather than taken straight
            // from the request.
            return Resultado.Evento(new Eventos.SensorProdutoAplicacaoCadastrado(
                sensorProdutoAplicacao.Identidade.ProdutoAplicacao.Valor,
                sensorProdutoAplicacao.Identidade.EventoSensor.Valor,
                sensorProdutoAplicacao.Nome.Valor,
                sensorProdutoAplicacao.NumeroSensor.Valor));
        }
    }
}
