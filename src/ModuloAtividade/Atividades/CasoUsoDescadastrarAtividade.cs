/*
 * Removes an activity in response to a DescadastrarAtividade command and reports the outcome as
 * event messages. The handler restores the aggregate and then sends a bus query for the activity's
 * reference total. It refuses removal while that total is positive. Otherwise it builds
 * synchronization commands from the request, removes the aggregate and saves the synchronization
 * state in a single unit of work, and returns an AtividadeDescadastrada event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Atividades
{
    using DominioEventos = Solribex.Dominio.Aplicacao.Resultado;
    using ModeloAtividade = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
    using EstruturaAtividade = Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

    internal sealed class CasoUsoDescadastrarAtividade : CommandHandler<DescadastrarAtividade>
    {
        /// <summary>
        /// Used only to send the reference-total query in CalcularReferenciasAtividade.
        /// </summary>
        private readonly Bus bus;
        private readonly ModeloAtividade.RepositorioAtividade repositorioAtividade;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoAtividade comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarAtividade(
            Bus bus,
            ModeloAtividade.RepositorioAtividade repositorioAtividade,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoAtividade comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioAtividade = repositorioAtividade;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarAtividade request, CancellationToken cancellationToken)
        {
            // Built once and reused for the restore, the reference query and the refusal event.
            var identidade = new EstruturaAtividade.IdentidadeAtividade(request.Identidade);

            var atividade = await repositorioAtividade.Restaurar(identidade, cancellationToken).NoSync();

            if (atividade is null) return DominioEventos.Evento(new AtividadeNaoEncontrada(request.Identidade));

            // The references are counted only after the activity is found, so an unknown identity
            // yields a not-found event without any bus round trip.
            var referenciasAtividade = await CalcularReferenciasAtividade(identidade, cancellationToken).NoSync();

            // Only a positive Total blocks removal: a total of 3 returns
            // NaoPermitidoDescadastrarAtividadeComSubordinados with the identity value, while 0
            // continues to removal.
            if (referenciasAtividade.Total > 0) return DominioEventos.Evento(new NaoPermitidoDescadastrarAtividadeComSubordinados(identidade.Valor));

            var comandos = comandosSincronizacao.CriarComandos(request);

            // Prepared before the unit of work so that its state can be saved in the same context
            // as the removal.
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The removal and the synchronization state are committed together, and Commit
                // runs only if both awaited calls complete without throwing.
                await repositorioAtividade.Remover(atividade, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return DominioEventos.Evento(new AtividadeDescadastrada(request.Identidade));
        }

        /// <summary>
        /// Returns the bus Task directly without awaiting it, so the caller's await receives the
        /// SomaReferenciasAtividade answer to an ObterSomaReferenciasAtividade query built from the
        /// raw identity value.
        /// </summary>
        private Task<SomaReferenciasAtividade> CalcularReferenciasAtividade(EstruturaAtividade.IdentidadeAtividade identidade, CancellationToken cancellationToken) =>
            bus.Send(new ObterSomaReferenciasAtividade(identidade.Valor), cancellationToken);
    }
}
