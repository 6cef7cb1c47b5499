/*
 * Renames an activity in response to an AlterarNomeAtividade command and reports the outcome as
 * event messages. The handler restores the activity aggregate, applies the new name in memory, and
 * stops early when the activity is missing, the name is unchanged, or the new name is already
 * taken. Only when all three checks pass does it build synchronization commands from the request
 * and persist both the aggregate and the synchronization state in one unit of work, then return
 * the renamed event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Atividades
{
    using DominioEventos = Solribex.Dominio.Aplicacao.Resultado;
    using EventosCapacidade = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
    using EventosDominio = Solribex.Dominio.Modelo;
    using EstruturaAtividade = Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

    internal sealed class CasoUsoAlterarNomeAtividade : CommandHandler<AlterarNomeAtividade>
    {
        private readonly RepositorioAtividade repositorioAtividade;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoAtividade comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeAtividade(RepositorioAtividade repositorioAtividade,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoAtividade comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioAtividade = repositorioAtividade;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeAtividade request, CancellationToken cancellationToken)
        {
            // A null result means no activity has this identity, and the next line turns that into
            // a not-found event.
            var atividade = await repositorioAtividade.Restaurar(identidade: new EstruturaAtividade.IdentidadeAtividade(request.Identidade), cancellationToken).NoSync();

            if (atividade is null) return DominioEventos.Evento(new AtividadeNaoEncontrada(request.Identidade));

            var nomeEntidade = new EventosDominio.NomeEntidade(request.NovoNome);

            // The rename happens only on the in-memory aggregate, and nothing is written until the
            // unit of work below.
            var eventos = atividade.AlterarNome(nomeEntidade);

            // Testing for "no change" before calling NomeExiste means a rename to the current name
            // returns no events and never reaches the uniqueness check.
            if (eventos.ContainsAnyOfType<EventosDominio.NenhumaAlteracaoFoiRealizada>()) return DominioEventos.NenhumEvento;

            var nomeExiste = await repositorioAtividade.NomeExiste(nomeEntidade, cancellationToken).NoSync();

            // On a duplicate name the aggregate is already renamed in memory, but it is discarded
            // unsaved because the method returns here.
            if (nomeExiste) return DominioEventos.Evento(new NomeAtividadeJaExiste(nomeEntidade.Valor));

            var comandos = comandosSincronizacao.CriarComandos(request);

            // Synchronization is prepared before the unit of work opens, and its state is saved
            // later inside the same context as the aggregate.
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // The aggregate and synchronization writes share unitOfWork.Context, and Commit is
                // reached only if both Salvar calls complete without throwing.
                await unitOfWork.Begin().NoSync();

                await repositorioAtividade.Salvar(atividade, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event is built from the request values rather than from the aggregate.
            return DominioEventos.Evento(new EventosCapacidade.NomeAtividadeAlterado(request.Identidade, request.NovoNome));
        }
    }
    
}
