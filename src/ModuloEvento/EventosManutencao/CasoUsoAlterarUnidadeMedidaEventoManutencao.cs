/*
 * Changes the unit of measure of a maintenance event. The aggregate is restored, the unit from the
 * message is mapped onto the domain enumeration, and, when the aggregate reports a real change,
 * the aggregate and its synchronization commands are saved in one unit of work. A missing event
 * yields one outcome event, and an unchanged unit yields none.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoManutencao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosManutencao
{
    internal sealed class CasoUsoAlterarUnidadeMedidaEventoManutencao
        : CommandHandler<AlterarUnidadeMedidaEventoManutencao>
    {
        private readonly RepositorioEventoManutencao repositorioEventoManutencao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoManutencao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarUnidadeMedidaEventoManutencao(
            RepositorioEventoManutencao repositorioEventoManutencao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoManutencao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoManutencao = repositorioEventoManutencao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarUnidadeMedidaEventoManutencao request,
            CancellationToken cancellationToken)
        {
            EventoManutencao eventoManutencao = await repositorioEventoManutencao.Restaurar(
                new IdentidadeEventoManutencao(request.Identidade),
                cancellationToken).NoSync();

            if (eventoManutencao == null) return Resultado.Evento(new EventoManutencaoNaoEncontrado(request.Identidade));

            // The message and domain enums are separate types, so the value is mapped by member
            // name with case-sensitive Enum.Parse, not by numeric value. A message member with no
            // same-named domain member throws ArgumentException here, before anything is saved.
            var eventos = eventoManutencao.AlterarUnidadeMedida(
                (Solribex.Capacidade.Dominio.Estrutura.Modelo.UnidadeMedida)Enum.Parse(typeof(Solribex.Capacidade.Dominio.Estrutura.Modelo.UnidadeMedida), request.NovoUnidadeMedida.ToString(), false));

            // Unlike a rename, no uniqueness lookup follows. An unchanged unit ends the call with
            // no events and no writes.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            // The aggregate and synchronization writes share unitOfWork.Context, and Commit runs
            // only after both awaits succeed.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioEventoManutencao.Salvar(eventoManutencao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The outcome event carries the message-layer unit from the request, not the parsed
            // domain value.
            return Resultado.Evento(
                new UnidadeMedidaEventoManutencaoAlterada(request.Identidade, request.NovoUnidadeMedida));
        }
    }
}
