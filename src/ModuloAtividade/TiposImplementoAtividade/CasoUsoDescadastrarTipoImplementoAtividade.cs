/*
 * Removes the record that links an implement type to an activity and reports the outcome as event
 * messages. The handler rebuilds the composite identity from the two raw ids and restores the
 * aggregate. If the aggregate exists, it is removed inside a unit of work. The returned event
 * repeats the removed record's ranges, read from the in-memory aggregate after the commit.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplementoAtividade
{
    internal sealed class CasoUsoDescadastrarTipoImplementoAtividade

        : CommandHandler<DescadastrarTipoImplementoAtividade>
    {
        private readonly Bus bus;
        private readonly RepositorioTipoImplementoAtividade repositorioTipoImplementoAtividade;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTipoImplementoAtividade(
            Bus bus,
            RepositorioTipoImplementoAtividade repositorioTipoImplementoAtividade,

            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;

            this.repositorioTipoImplementoAtividade =

                repositorioTipoImplementoAtividade;

            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            DescadastrarTipoImplementoAtividade request,
            CancellationToken cancellationToken)
        {
            // Both ids together form the key, matching the identity built when the record was
            // registered.
            var identidade = new IdentidadeTipoImplementoAtividade
            (
                new IdentidadeTipoImplemento(request.TipoImplemento),
                new IdentidadeAtividade(request.Atividade));

            TipoImplementoAtividade

                tipoImplementoAtividade =
                await
                    this.repositorioTipoImplementoAtividade.Restaurar(identidade, cancellationToken).NoSync();

            // When nothing matches, the not-found event echoes both raw ids and no unit of work is
            // opened.
            if (tipoImplementoAtividade == null)
                return Resultado.Evento
                (new TipoImplementoAtividadeNaoEncontrado(request.TipoImplemento, request.Atividade));

            // The removal takes effect only at Commit; if Remover throws, Commit is not reached.
            using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTipoImplementoAtividade.Remover(tipoImplementoAtividade, unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The restored object still holds its values after the removal, so the event can
            // report the deleted RPM and speed ranges; null speeds stay null through ?.Value.
            return Resultado.Evento(new TipoImplementoAtividadeDescadastrado
            (
                request.TipoImplemento,
                request.Atividade,
                tipoImplementoAtividade.RpmMinimoTranslado,
                tipoImplementoAtividade.RpmMaximoTranslado,
                tipoImplementoAtividade.VelocidadeMinimaTranslado?.Value,
                tipoImplementoAtividade.VelocidadeMaximaTranslado?.Value,
                tipoImplementoAtividade.RpmMinimoTrabalho,
                tipoImplementoAtividade.RpmMaximoTrabalho,
                tipoImplementoAtividade.VelocidadeMinimaTrabalho?.Value,
                tipoImplementoAtividade.VelocidadeMaximaTrabalho?.Value));
        }
    }
}
