/*
 * Sets or clears the default value of a sensor event. It loads the aggregate, wraps the optional
 * requested value in the domain's ValorPadrao, and lets the aggregate decide whether the value
 * changed. Changes are persisted with their synchronization commands in one unit of work. The
 * result is a single event: not found, changed, or the no-event result when nothing differs.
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
    using Solribex.Dominio.Modelo;

    internal sealed class CasoUsoAlterarValorPadraoEventoSensor : CommandHandler<AlterarValorPadraoEventoSensor>
    {
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarValorPadraoEventoSensor(RepositorioEventoSensor repositorioEventoSensor, Sincronizador sincronizador, ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarValorPadraoEventoSensor request, CancellationToken cancellationToken)
        {
            var eventoSensor = await this.repositorioEventoSensor.Restaurar(new IdentidadeEventoSensor(request.Identidade), cancellationToken).NoSync();

            if (eventoSensor == null)
                return Resultado.Evento(new EventoSensorNaoEncontrado(request.Identidade));
            else
            {
                // A request with no value passes null to AlterarValorPadrao instead of a
                // ValorPadrao, so the absence of a default reaches the aggregate as null. A
                // request with a value reaches it wrapped in a new ValorPadrao.
                Estrutura.Modelo.ValorPadrao valorPadrao = null;
                if (request.NovoValorPadrao.HasValue)
                    valorPadrao = new Estrutura.Modelo.ValorPadrao(request.NovoValorPadrao.Value);

                var eventos = eventoSensor.AlterarValorPadrao(valorPadrao);

                // NenhumaAlteracaoFoiRealizada among the aggregate's events means it found nothing
                // to change, so the handler returns before creating synchronization or a unit of
                // work.
                if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                    return Resultado.NenhumEvento;
                else
                {
                    // Synchronization commands come from this request and are initialized outside
                    // the unit of work. They are then stored in the same context as the aggregate,
                    // so one Commit covers both.
                    var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
                    using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
                    {
                        await unitOfWork.Begin().NoSync();

                        await this.repositorioEventoSensor.Salvar(eventoSensor, unitOfWork.Context).NoSync();
                        await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                        unitOfWork.Commit();
                    }

                    // The emitted event carries the nullable value straight from the request, so a
                    // request without a value is reported with null.
                    return Resultado.Evento(new ValorPadraoEventoSensorAlterado(request.Identidade, request.NovoValorPadrao));
                }
            }
        }
    }
}
