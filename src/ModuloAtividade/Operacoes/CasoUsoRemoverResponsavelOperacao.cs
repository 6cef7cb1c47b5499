/*
 * Handles a command that removes a person from an operation's responsible list. It loads the
 * operation, confirms the person exists, and lets the operation aggregate apply the removal. Only
 * when the aggregate reports a change are the operation and a synchronization record built from
 * the request saved through one unit of work. The reply is a list of events: operation-not-found,
 * person-not-found, empty, or one responsible-removed event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Operacoes
{
    internal sealed class CasoUsoRemoverResponsavelOperacao : CommandHandler<RemoverResponsavelOperacao>
    {
        /// <summary>
        /// Loads the operation aggregate and later saves it inside the unit of work.
        /// </summary>
        private readonly RepositorioOperacao repositorioOperacao;

        /// <summary>
        /// Used only for an existence check on the person; the person aggregate is never loaded or
        /// saved here.
        /// </summary>
        private readonly RepositorioPessoa repositorioPessoa;

        private readonly Sincronizador sincronizador;

        /// <summary>
        /// Builds, from the request, the commands that Sincronizador.Inicializar turns into the
        /// record saved with the operation.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoOperacao comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelOperacao(RepositorioOperacao repositorioOperacao, RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoOperacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioOperacao = repositorioOperacao;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelOperacao request, CancellationToken cancellationToken)
        {
            // The operation is checked first, so if both the operation and the person are missing,
            // only OperacaoNaoEncontrada is returned.
            var operacao = await this.repositorioOperacao.Restaurar(new IdentidadeOperacao(request.Identidade), cancellationToken).NoSync();

            if (operacao == null)
                return Resultado.Evento(new OperacaoNaoEncontrada(request.Identidade));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);

            // A person that does not exist is rejected before the aggregate is touched, even when
            // the operation does not list that person as responsible.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // The same IdentidadePessoa used for the existence check is the one passed to the
            // aggregate.
            var eventos = operacao.RemoverResponsavel(identidadePessoa);

            // The aggregate's events are used only for this check. When it signals no change,
            // nothing is synchronized or saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialized outside the unit of work, so only its Salvar call is
            // grouped with the operation's save.
            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request),cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                // The operation and the synchronization record share unitOfWork.Context, and
                // Commit is reached only if both saves finish without throwing.
                await unitOfWork.Begin().NoSync();
                await this.repositorioOperacao.Salvar(operacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The reply is built from the request identities, not from the events returned by the
            // aggregate.
            return Resultado.Evento(new ResponsavelOperacaoRemovido(request.Identidade, request.IdentidadePessoa));
        }
    }
}
