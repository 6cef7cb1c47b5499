/*
 * Handles a command that renames an implement. It loads the implement, applies the new
 * NomeEntidade and, only if the aggregate reports a change and no implement already holds that
 * name, saves the implement together with a synchronization record built from the request. The
 * reply is a list of events: not-found, empty, name-taken, or one name-changed event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    internal sealed class CasoUsoAlterarNomeImplemento : CommandHandler<AlterarNomeImplemento>
    {
        private readonly RepositorioImplemento repositorioImplemento;

        private readonly Sincronizador sincronizador;

        /// <summary>
        /// Builds, from the request, the commands that Sincronizador.Inicializar wraps into the
        /// synchronization record saved with the implement.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoImplemento comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeImplemento(
            RepositorioImplemento repositorioImplemento,
            Sincronizador sincronizador,
       
            ProvedorComandosSincronizacaoImplemento comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioImplemento = repositorioImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarNomeImplemento request,
            CancellationToken cancellationToken)
        {
            var implemento = await this.repositorioImplemento.Restaurar(
                new IdentidadeImplemento(request.Identidade),
                cancellationToken).NoSync();

            // A missing implement is reported as an event, and the name is never checked.
            if (implemento == null)
                return Resultado.Evento(new ImplementoNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);

            var eventos = implemento.AlterarNome(nomeEntidade);

            // The duplicate check comes only after this, so a request the aggregate treats as
            // unchanged returns no events without querying the repository for the name.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // By this point the in-memory aggregate already holds the new name. If the name
            // exists, the handler returns before saving, so that change is never persisted.
            var nomeExiste = await this.repositorioImplemento.NomeExiste(nomeEntidade, cancellationToken).NoSync();

            // The event reports nomeEntidade.Valor, which is the value as held by NomeEntidade
            // rather than the request string.
            if (nomeExiste)
                return Resultado.Evento(new NomeImplementoJaExiste(nomeEntidade.Valor));

            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request),cancellationToken).NoSync();

            // The implement and the synchronization record are saved through the same
            // unitOfWork.Context, and Commit is reached only if both saves finish without
            // throwing.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await this.repositorioImplemento.Salvar(implemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The reply uses the request's NovoNome as given.
            return Resultado.Evento(new NomeImplementoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
