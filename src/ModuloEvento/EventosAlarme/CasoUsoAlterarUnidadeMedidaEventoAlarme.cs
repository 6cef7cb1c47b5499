/*
 * Changes the unit of measure of an alarm event. The handler loads the aggregate and converts the
 * message-side unit into the domain enum. It then lets the aggregate apply the change and, unless
 * nothing changed, persists the aggregate together with its synchronization commands in one unit
 * of work. Unlike the rename flow, it has no uniqueness check. Its possible results are not found,
 * no events, or unit changed.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosAlarme
{
    internal sealed class CasoUsoAlterarUnidadeMedidaEventoAlarme : CommandHandler<AlterarUnidadeMedidaEventoAlarme>
    {
        private readonly RepositorioEventoAlarme repositorioEventoAlarme;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoAlarme comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarUnidadeMedidaEventoAlarme(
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarUnidadeMedidaEventoAlarme request, CancellationToken cancellationToken)
        {
            var eventoAlarme = await repositorioEventoAlarme.Restaurar(new IdentidadeEventoAlarme(request.Identidade), cancellationToken).NoSync();

            if (eventoAlarme == null)
                return Resultado.Evento(new EventoAlarmeNaoEncontrado(request.Identidade));

            // The conversion goes by name, using ToString and then Enum.Parse. A name that is
            // missing from the domain UnidadeMedida makes Enum.Parse throw ArgumentException. An
            // undefined numeric value such as 7 turns into "7", which parses to (UnidadeMedida)7
            // without error.
            var eventos = eventoAlarme.AlterarUnidadeMedida((UnidadeMedida)Enum.Parse(typeof(UnidadeMedida), request.NovoUnidadeMedida.ToString()));
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The synchronization commands are built from the original request, not from the
            // converted value.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Both saves share one context, and Commit follows them. An exception in either
                // save skips Commit, and Dispose runs.
                await unitOfWork.Begin().NoSync();
                await repositorioEventoAlarme.Salvar(eventoAlarme, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event carries request.NovoUnidadeMedida, the message-side enum value, not the
            // parsed domain value.
            return Resultado.Evento(new UnidadeMedidaEventoAlarmeAlterada(request.Identidade, request.NovoUnidadeMedida));
        }
    }
}
