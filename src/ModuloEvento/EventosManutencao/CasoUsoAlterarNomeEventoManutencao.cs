/*
 * Renames a maintenance event. The stored aggregate is restored and asked to take the new name,
 * the new name is checked against existing names, and then the aggregate and its synchronization
 * commands are persisted in one unit of work. Early exits return a single outcome event (not
 * found, name taken) or no events, and in those cases nothing is written.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoManutencao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosManutencao
{
    internal sealed class CasoUsoAlterarNomeEventoManutencao
        : CommandHandler<AlterarNomeEventoManutencao>
    {
        private readonly RepositorioEventoManutencao repositorioEventoManutencao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoManutencao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeEventoManutencao(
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
            AlterarNomeEventoManutencao request,
            CancellationToken cancellationToken)
        {
            EventoManutencao eventoManutencao = await repositorioEventoManutencao.Restaurar(
                new IdentidadeEventoManutencao(request.Identidade),
                cancellationToken).NoSync();

            // A missing aggregate is reported as an event rather than an exception, so a caller
            // such as the combined edit handler simply finds it in its event list.
            if (eventoManutencao == null) return Resultado.Evento(new EventoManutencaoNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);

            var eventos = eventoManutencao.AlterarNome(
                nomeEntidade);

            // The aggregate signals an unchanged name through its returned events. Returning here,
            // before NomeExiste, stops a resubmitted current name from being checked against
            // stored names.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            var nomeJaExiste = await repositorioEventoManutencao.NomeExiste(nomeEntidade, cancellationToken).NoSync();

            // The aggregate was already changed in memory, but returning here skips every save, so
            // the rename is dropped.
            if (nomeJaExiste) return Resultado.Evento(new NomeEventoManutencaoJaExiste(nomeEntidade.Valor));

            // Synchronization is prepared from the original request before the unit of work opens.
            // Its pending writes are saved below through the same context as the aggregate.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioEventoManutencao.Salvar(eventoManutencao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Commit is reached only if both saves complete. If either throws, this line is
                // skipped and the using block disposes the unit of work.
                unitOfWork.Commit();
            }

            return Resultado.Evento(
                new NomeEventoManutencaoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
