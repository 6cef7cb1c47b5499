/*
 * Changes the unit of measure of a sensor event. It loads the aggregate, converts the requested
 * unit into the domain's own unit type, and lets the aggregate report whether anything changed. A
 * real change is saved together with its synchronization commands inside one unit of work and
 * reported with the request's identity and unit. A missing aggregate or an unchanged unit returns
 * early without writing anything.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosSensor
{
    using System;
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

    internal sealed class CasoUsoAlterarUnidadeMedidaEventoSensor : CommandHandler<AlterarUnidadeMedidaEventoSensor>
    {
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarUnidadeMedidaEventoSensor(RepositorioEventoSensor repositorioEventoSensor, Sincronizador sincronizador, ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarUnidadeMedidaEventoSensor request, CancellationToken cancellationToken)
        {
            var eventoSensor = await this.repositorioEventoSensor.Restaurar(new IdentidadeEventoSensor(request.Identidade), cancellationToken).NoSync();

            if (eventoSensor == null)
                return Resultado.Evento(new EventoSensorNaoEncontrado(request.Identidade));
            else
            {
                // The request's unit is mapped to Estrutura.Modelo.UnidadeMedida by its text form
                // with ignoreCase set to false, so the domain type needs a member spelled exactly
                // like the request's value. Enum.Parse throws ArgumentException when none matches,
                // and that exception leaves the handler before any write.
                var eventos = eventoSensor.AlterarUnidadeMedida((Estrutura.Modelo.UnidadeMedida)Enum.Parse(typeof(Estrutura.Modelo.UnidadeMedida), request.NovoUnidadeMedida.ToString(), false));

                // An unchanged unit ends here, before synchronization is initialized or a unit of
                // work is created.
                if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                    return Resultado.NenhumEvento;
                else
                {
                    var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
                    using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
                    {
                        await unitOfWork.Begin().NoSync();

                        // The aggregate and the synchronization state are saved through the same
                        // unit-of-work context before the single Commit.
                        await this.repositorioEventoSensor.Salvar(eventoSensor, unitOfWork.Context).NoSync();
                        await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                        unitOfWork.Commit();
                    }

                    return Resultado.Evento(new UnidadeMedidaEventoSensorAlterada(request.Identidade, request.NovoUnidadeMedida));
                }
            }
        }
    }
}
