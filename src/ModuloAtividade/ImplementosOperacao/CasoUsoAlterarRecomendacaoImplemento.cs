/*
 * Handles a command that replaces the implement recommendation text on an existing
 * implement–operation pair. It restores the aggregate by its composite identity and returns
 * ImplementoOperacaoNaoEncontrado when nothing is found. It then applies the new text through
 * DefinirRecomendacaoImplemento. If the aggregate reports NenhumaAlteracaoFoiRealizada, no event
 * is returned and nothing is written. Otherwise a synchronization built from the request is saved
 * together with the aggregate in one unit of work.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.ImplementosOperacao
{
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplementoOperacao;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Domain.Model;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoAlterarRecomendacaoImplemento : CommandHandler<AlterarRecomendacaoImplemento>
    {
        private readonly RepositorioImplementoOperacao repositorioImplementoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;
        public CasoUsoAlterarRecomendacaoImplemento(RepositorioImplementoOperacao repositorioImplementoOperacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioImplementoOperacao = repositorioImplementoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }
        public async Task<IEnumerable<EventMessage>> Handle(AlterarRecomendacaoImplemento request, CancellationToken cancellationToken)
        {
            var identidadeOperacao = new IdentidadeOperacao(request.Operacao);
            var identidadeImplemento = new IdentidadeImplemento(request.Implemento);
            // The identity combines implement and operation in that order. A null result ends the
            // command before any synchronization work starts.
            var implementoOperacao = await repositorioImplementoOperacao.Restaurar(new IdentidadeImplementoOperacao(identidadeImplemento, identidadeOperacao), cancellationToken).NoSync();
            if (implementoOperacao == null)
            {
                return Resultado.Evento(new ImplementoOperacaoNaoEncontrado(request.Implemento, request.Operacao));
            }
            // The request's text goes to the aggregate unchanged. The only signal this handler
            // inspects in the returned events is NenhumaAlteracaoFoiRealizada.
            var eventos = implementoOperacao.DefinirRecomendacaoImplemento(request.RecomendacaoImplemento);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;
            // The synchronization commands come from this command's request. The result is
            // persisted below inside the same unit of work as the aggregate.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // The aggregate save and the synchronization save both use unitOfWork.Context, so
                // one Commit applies both. Begin has to come first.
                await unitOfWork.Begin().NoSync();
                await repositorioImplementoOperacao.Salvar(implementoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event reports the ids and the recommendation exactly as received in the request.
            return Resultado.Evento(new RecomendacaoImplementoAlterada(request.Implemento, request.Operacao, request.RecomendacaoImplemento));
        }
    }
}
