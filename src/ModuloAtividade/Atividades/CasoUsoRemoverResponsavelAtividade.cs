/*
 * Removes a person from an activity's responsibles in response to a RemoverResponsavelAtividade
 * command and reports the outcome as event messages. The handler first restores the activity and
 * then confirms that the person exists, returning a single not-found event for whichever is
 * missing. Next it asks the aggregate to drop the person, and returns no events if the aggregate
 * reports nothing changed. Otherwise it builds synchronization commands from the request and saves
 * the aggregate and the synchronization state in one unit of work before returning
 * ResponsavelAtividadeRemovido.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Modelo;
using EstruturaAtividade = Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Atividades
{
    using DominioEventos = Solribex.Dominio.Aplicacao.Resultado;
    using EventosCapacidade = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
    using EventosDominio = Solribex.Dominio.Modelo;

    internal sealed class CasoUsoRemoverResponsavelAtividade : CommandHandler<RemoverResponsavelAtividade>
    {
        private readonly RepositorioAtividade repositorioAtividade;
        /// <summary>
        /// Used only for the existence check. The person aggregate itself is never loaded or
        /// changed here.
        /// </summary>
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoAtividade comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelAtividade(RepositorioAtividade repositorioAtividade,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoAtividade comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioAtividade = repositorioAtividade;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelAtividade request, CancellationToken cancellationToken)
        {
            var atividade = await repositorioAtividade.Restaurar(identidade: new EstruturaAtividade.IdentidadeAtividade(request.Identidade), cancellationToken).NoSync();

            // The activity is checked first, so if both identities are unknown only
            // AtividadeNaoEncontrada is returned.
            if (atividade is null) return DominioEventos.Evento(new AtividadeNaoEncontrada(request.Identidade));

            // Built once and passed to both the existence check and the aggregate's
            // RemoverResponsavel.
            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);

            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

            // The person is confirmed before the aggregate is touched, so an unknown person yields
            // PessoaNaoEncontrada instead of reaching RemoverResponsavel.
            if (!pessoaExiste) return DominioEventos.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // The change is made only on the in-memory aggregate. Its returned events are
            // inspected for "no change" and are not returned to the caller.
            var eventos = atividade.RemoverResponsavel(identidadePessoa);

            // When nothing changed, the method returns no events and skips synchronization and
            // persistence entirely.
            if (eventos.ContainsAnyOfType<EventosDominio.NenhumaAlteracaoFoiRealizada>()) return DominioEventos.NenhumEvento;

            var comandos = comandosSincronizacao.CriarComandos(request);

            // Prepared before the unit of work so that its state can be written through the same
            // context as the aggregate.
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Both writes go through unitOfWork.Context, and Commit is reached only after both
                // awaited Salvar calls complete without throwing.
                await unitOfWork.Begin().NoSync();

                await repositorioAtividade.Salvar(atividade, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event is built from the two request identifiers rather than from the aggregate.
            return DominioEventos.Evento(new EventosCapacidade.ResponsavelAtividadeRemovido(request.Identidade, request.IdentidadePessoa));
        }
    }
}
