/*
 * Renames an activity type and answers with event messages, so a business rejection comes back as
 * an event. The handler restores the aggregate, lets it decide whether the name really changes,
 * and rejects a name already in use. Only then does it open a synchronization session and a unit
 * of work. The aggregate and the session are saved through the same unit-of-work context and
 * committed together.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposAtividade
{
    internal sealed class CasoUsoAlterarNomeTipoAtividade

        : CommandHandler<AlterarNomeTipoAtividade>
    {
        private readonly RepositorioTipoAtividade repositorioTipoAtividade;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoAtividade comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTipoAtividade(
            RepositorioTipoAtividade repositorioTipoAtividade,

            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTipoAtividade comandosSincronizacao,

            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoAtividade = repositorioTipoAtividade;

            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;

            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarNomeTipoAtividade request,
            CancellationToken cancellationToken)
        {
            TipoAtividade

                tipoAtividade =
                await
                    this.repositorioTipoAtividade.Restaurar
                        (new IdentidadeTipoAtividade(request.Identidade), cancellationToken)
                        .NoSync();

            // A missing aggregate is reported as a TipoAtividadeNaoEncontrada event that carries
            // the raw request id, and nothing is written.
            if (tipoAtividade == null)
                return Resultado.Evento(new TipoAtividadeNaoEncontrada(request.Identidade));

            var nomeTipoAtividade = new NomeEntidade(request.NovoNome);

            // The aggregate changes in memory here; if a later check returns early, Salvar is
            // never reached and the change is not persisted.
            DomainEventCollection eventos = tipoAtividade.AlterarNome(nomeTipoAtividade);

            // This check runs before the name lookup, so renaming to the current name returns no
            // events and never calls NomeExiste.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            if (await this.repositorioTipoAtividade.NomeExiste(nomeTipoAtividade, cancellationToken).NoSync())
                return Resultado.Evento(new NomeTipoAtividadeJaExiste(nomeTipoAtividade.Valor));

            // The session is built from commands derived from the request before the unit of work
            // opens, so a failure here persists nothing.
            SessaoSincronizacao

                sincronizacao =
                await
                    this.sincronizador.Inicializar
                        (this.comandosSincronizacao.CriarComandos(request), cancellationToken)
                        .NoSync();

            // Both saves share unitOfWork.Context, so the new name and the sync commands become
            // durable through the single Commit call.
            using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioTipoAtividade.Salvar(tipoAtividade, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The returned event is built from the request, not from the domain events returned by
            // AlterarNome.
            return Resultado.Evento(new NomeTipoAtividadeAlterado(request.Identidade, request.NovoNome));
        }
    }
}
