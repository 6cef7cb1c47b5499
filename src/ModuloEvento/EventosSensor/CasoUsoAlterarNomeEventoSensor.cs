/*
 * Renames a sensor event by loading the aggregate by identity, letting the aggregate apply the new
 * name, rejecting a name already in use, and then saving the aggregate and a synchronization
 * session in one unit of work. Each rejection is returned as a single event rather than thrown,
 * and nothing is written before every check has passed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosSensor
{
    internal sealed class CasoUsoAlterarNomeEventoSensor
        : CommandHandler<AlterarNomeEventoSensor>
    {
        private readonly RepositorioEventoSensor repositorioEventoSensor;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeEventoSensor(RepositorioEventoSensor repositorioEventoSensor,
                                                  Sincronizador sincronizador,
                                                  ProvedorComandosSincronizacaoEventoSensor comandosSincronizacao,
                                                  UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoSensor = repositorioEventoSensor;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeEventoSensor request,
                                                            CancellationToken cancellationToken)
        {
            var eventoSensor = await repositorioEventoSensor.Restaurar(new IdentidadeEventoSensor(request.Identidade),
                                                                                cancellationToken).NoSync();

            if (eventoSensor == null)
                return Resultado.Evento(new Eventos.EventoSensorNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);

            var eventos = eventoSensor.AlterarNome(nomeEntidade);

            // When the aggregate reports that the new name equals the current one, the command
            // ends with no result events. This happens before the uniqueness lookup and before any
            // synchronization session is opened.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var nomeExiste = await repositorioEventoSensor.NomeExiste(nomeEntidade, cancellationToken).NoSync();

            // Returning here leaves any change made by AlterarNome in memory only, because the
            // aggregate is never saved.
            if (nomeExiste)
                return Resultado.Evento(new Eventos.NomeEventoSensorJaExiste(nomeEntidade.Valor));

            // The synchronization commands are built from the request, and the session is prepared
            // before the unit of work starts. Its Salvar later receives the same context as the
            // repository, so both writes share one unit of work.
            var sessao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),
                                                         cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioEventoSensor.Salvar(eventoSensor, unitOfWork.Context).NoSync();
                await sessao.Salvar(unitOfWork.Context).NoSync();
                // Commit comes after both saves; if either save throws, Commit is not reached.
                unitOfWork.Commit();
            }

            // The success event repeats the identity and name as given in the request.
            return Resultado.Evento(new Eventos.NomeEventoSensorAlterado(request.Identidade, request.NovoNome));
        }
    }
}
