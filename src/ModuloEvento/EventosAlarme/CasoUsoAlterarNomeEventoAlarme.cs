/*
 * Renames an alarm event. The handler loads the aggregate, lets it apply the new name, and checks
 * that no other alarm event already uses that name. It then stores the aggregate and the
 * synchronization commands built from the request within one unit of work. It returns one event:
 * not found, name already exists, or name changed. If the aggregate reports that nothing changed,
 * it returns Resultado.NenhumEvento instead.
 */
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosAlarme
{
    internal sealed class CasoUsoAlterarNomeEventoAlarme : CommandHandler<AlterarNomeEventoAlarme>
    {
        private readonly RepositorioEventoAlarme repositorioEventoAlarme;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoAlarme comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeEventoAlarme(
            RepositorioEventoAlarme repositorioEventoAlarme,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoAlarme comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoAlarme = repositorioEventoAlarme;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeEventoAlarme request, CancellationToken cancellationToken)
        {
            var eventoAlarme = await repositorioEventoAlarme.Restaurar(new IdentidadeEventoAlarme(request.Identidade), cancellationToken).NoSync();

            // A missing aggregate is reported as a result event rather than an exception, and
            // nothing is saved.
            if (eventoAlarme == null)
                return Resultado.Evento(new EventoAlarmeNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);
            var eventos = eventoAlarme.AlterarNome(nomeEntidade);
            // This no-change check runs before the uniqueness query, so resubmitting the current
            // name returns early and never reaches NomeExiste.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The check uses the new name only after the aggregate has accepted it, and it runs
            // outside the unit of work.
            if (await repositorioEventoAlarme.NomeExiste(nomeEntidade, cancellationToken).NoSync())
                return Resultado.Evento(new NomeEventoAlarmeJaExiste(nomeEntidade.Valor));

            // The synchronization commands are prepared before the unit of work opens, and they
            // are saved inside it with the aggregate.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must come before both saves, which share unitOfWork.Context. Commit runs
                // only after both saves complete. If either save throws, Commit is skipped and the
                // using block disposes the unit of work.
                await unitOfWork.Begin().NoSync();
                await repositorioEventoAlarme.Salvar(eventoAlarme, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event is built from the request values, not read back from the aggregate.
            return Resultado.Evento(new NomeEventoAlarmeAlterado(request.Identidade, request.NovoNome));
        }
    }
}
