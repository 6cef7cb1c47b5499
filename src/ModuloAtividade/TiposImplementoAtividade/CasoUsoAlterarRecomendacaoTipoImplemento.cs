/*
 * Sets the recommendation for one implement type within one activity, finding the record by the
 * composite identity of the two. A missing record returns a not-found event carrying both ids. The
 * request value is passed straight to the aggregate, and a no-change result returns no events
 * without opening a unit of work. Otherwise the aggregate is saved and committed, and an event
 * echoing the request is returned.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade.Eventos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplementoAtividade
{
    internal sealed class CasoUsoAlterarRecomendacaoTipoImplemento :
        CommandHandler<AlterarRecomendacaoTipoImplemento>
    {
        private readonly RepositorioTipoImplementoAtividade repositorioTipoImplementoAtividade;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarRecomendacaoTipoImplemento(
            RepositorioTipoImplementoAtividade repositorioTipoImplementoAtividade,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoImplementoAtividade = repositorioTipoImplementoAtividade;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarRecomendacaoTipoImplemento request,
            CancellationToken cancellationToken)
        {
            var identidadeAtividade = new IdentidadeAtividade(request.Atividade);

            var identidadeTipoImplemento = new IdentidadeTipoImplemento(request.TipoImplemento);

            // The lookup key is the pair built above, so the result is the record for this
            // implement type and activity together.
            var tipoImplementoAtividade = await repositorioTipoImplementoAtividade
                .Restaurar(new IdentidadeTipoImplementoAtividade(identidadeTipoImplemento, identidadeAtividade), cancellationToken)
                .NoSync();

            if (tipoImplementoAtividade == null)
            {
                return Resultado.Evento(
                    new Eventos.TipoImplementoAtividadeNaoEncontrado(request.TipoImplemento, request.Atividade));
            }

            // The recommendation is passed to the aggregate without conversion or checks here, and
            // the returned events are inspected only for the no-change marker.
            var eventos = tipoImplementoAtividade.DefinirRecomencaoTipoImplemento(request.RecomendacaoTipoImplemento);

            // An unchanged recommendation ends the command with an empty result, and nothing is
            // written.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The save is the only write, and it takes effect through this unit of work's Commit.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTipoImplementoAtividade.Salvar(tipoImplementoAtividade, unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event repeats the request's ids and recommendation rather than reading them back
            // from the saved aggregate.
            return Resultado.Evento(
                new Eventos.RecomendacaoTipoImplementoAlterada(
                    request.TipoImplemento,
                    request.Atividade,
                    request.RecomendacaoTipoImplemento));
        }
    }
}
