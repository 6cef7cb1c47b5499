/*
 * Renames one sensor that is attached to a product-application section. The sensor is found by the
 * pair of section identity and event-sensor identity. Handle loads the aggregate and lets it apply
 * the new name. It stops early when nothing changed or the name is already taken. Otherwise it
 * writes the aggregate and the synchronization records built from the request inside one unit of
 * work. Every outcome comes back as event messages, not exceptions: not found, name already
 * exists, no events, or the rename confirmation.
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
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SensoresSecaoProdutoAplicacao
{
    internal sealed class CasoUsoAlterarNomeSensorSecaoProdutoAplicacao : CommandHandler<AlterarNomeSensorSecaoProdutoAplicacao>
    {
        private readonly RepositorioSensorSecaoProdutoAplicacao repositorioSensorSecaoProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSensorSecaoProdutoAplicacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeSensorSecaoProdutoAplicacao(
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

        public async Task<System.Collections.Generic.IEnumerable<EventMessage>> Handle(AlterarNomeSensorSecaoProdutoAplicacao request, CancellationToken cancellationToken)
        {
            var identidadeSecaoProdutoAplicacao = new IdentidadeSecaoProdutoAplicacao(request.IdentidadeSecaoProdutoAplicacao);
            var identidadeEventoSensor = new IdentidadeEventoSensor(request.IdentidadeEventoSensor);
            // Restaurar is keyed by the composite identity, and a null result means no sensor
            // links that section to that event sensor.
            SensorSecaoProdutoAplicacao sensorSecaoProdutoAplicacao = await repositorioSensorSecaoProdutoAplicacao.Restaurar(new IdentidadeSensorSecaoProdutoAplicacao(identidadeSecaoProdutoAplicacao, identidadeEventoSensor), cancellationToken).NoSync();

            if (sensorSecaoProdutoAplicacao == null)
            {
                return Resultado.Evento(new SensorSecaoProdutoAplicacaoNaoEncontrado(request.IdentidadeSecaoProdutoAplicacao, request.IdentidadeEventoSensor));
            }

            var nomeEntidade = new NomeEntidade(request.NovoNome);

            // The aggregate changes only in memory here; nothing is persisted until Salvar below,
            // so each early return that follows leaves storage untouched.
            DomainEventCollection eventos = sensorSecaoProdutoAplicacao.AlterarNome(nomeEntidade);

            // This check comes before the name lookup on purpose. If the request resubmits a name
            // the repository already holds for this same sensor, it ends here with no events and
            // no write. It never reaches the duplicate-name check, which would otherwise report
            // its own name as already existing.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // Only the name is passed, so the check is not narrowed to a section or an event
            // sensor.
            if (await repositorioSensorSecaoProdutoAplicacao.NomeExiste(nomeEntidade, cancellationToken).NoSync())
            {
                return Resultado.Evento(new NomeSensorSecaoProdutoAplicacaoJaExiste(nomeEntidade.Valor));
            }

            // The commands are built before the unit of work opens, so a failure here happens
            // before any transaction begins.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The aggregate and the synchronization records share unitOfWork.Context and are
            // committed together; if either Salvar throws, Commit is never reached.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioSensorSecaoProdutoAplicacao.Salvar(sensorSecaoProdutoAplicacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The confirmation echoes the raw request values instead of reading them back from the
            // aggregate.
            return Resultado.Evento(new NomeSensorSecaoProdutoAplicacaoAlterado(request.IdentidadeSecaoProdutoAplicacao, request.IdentidadeEventoSensor, request.NovoNome));
        }
    }
}
