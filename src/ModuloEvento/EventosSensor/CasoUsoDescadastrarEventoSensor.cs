/*
 * Removes a sensor event. After confirming the aggregate exists, it deletes it and saves the
 * matching synchronization commands in one unit of work, then reports the removal. Unlike the
 * change handlers, it asks the aggregate for no change events, so every sensor event that is found
 * goes straight to removal.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosSensor
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Aplicacao;

    internal sealed class CasoUsoDescadastrarEventoSensor : CommandHandler<DescadastrarEventoSensor>
    {
        private readonly Bus bus;
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarEventoSensor(Bus bus, RepositorioEventoSensor repositorioEventoSensor, Sincronizador sincronizador, ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarEventoSensor request, CancellationToken cancellationToken)
        {
            // The identity object is built once and used for the lookup, while the returned events
            // carry the raw request identity.
            var identidade = new IdentidadeEventoSensor(request.Identidade);

            var eventoSensor = await this.repositorioEventoSensor.Restaurar(identidade, cancellationToken).NoSync();
            if (eventoSensor == null)
                return Resultado.Evento(new EventoSensorNaoEncontrado(request.Identidade));

            // Synchronization is initialized before the unit of work so that its commands are
            // ready to be written in the same context as the removal.
            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Remover and the synchronization save share unitOfWork.Context, and Commit runs
                // only after both calls complete, so an exception from either leaves the using
                // block without committing.
                await this.repositorioEventoSensor.Remover(eventoSensor, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new EventoSensorDescadastrado(request.Identidade));
        }
    }
}
