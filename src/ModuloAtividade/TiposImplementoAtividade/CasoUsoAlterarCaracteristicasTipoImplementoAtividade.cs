/*
 * Updates the rpm and speed ranges, for transfer and for work, of one implement type within one
 * activity. The record is found by a composite identity made of the implement type and the
 * activity, and a missing record returns a not-found event carrying both ids. The request's
 * nullable speeds are converted to KilometrePerHour before the aggregate applies them. If the
 * aggregate reports no change, no events are returned and nothing is saved. Otherwise only the
 * aggregate is saved in a unit of work, with no synchronization step, and an event echoing the
 * request is returned.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Mathematics.Model.Dimensions.Speed;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade.Eventos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplementoAtividade
{
    internal sealed class CasoUsoAlterarCaracteristicasTipoImplementoAtividade :
        CommandHandler<AlterarCaracteristicasTipoImplementoAtividade>
    {
        private readonly RepositorioTipoImplementoAtividade repositorioTipoImplementoAtividade;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarCaracteristicasTipoImplementoAtividade(
            RepositorioTipoImplementoAtividade repositorioTipoImplementoAtividade,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoImplementoAtividade = repositorioTipoImplementoAtividade;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarCaracteristicasTipoImplementoAtividade request,
            CancellationToken cancellationToken)
        {
            // Both parts of the key are wrapped separately, because the lookup below needs the
            // pair and neither part is enough alone.
            var identidadeAtividade = new IdentidadeAtividade(request.Atividade);

            var identidadeTipoImplemento = new IdentidadeTipoImplemento(request.TipoImplemento);

            var tipoImplementoAtividade = await repositorioTipoImplementoAtividade
                .Restaurar(new IdentidadeTipoImplementoAtividade(identidadeTipoImplemento, identidadeAtividade), cancellationToken)
                .NoSync();

            // Not found means no record exists for this exact implement type and activity pair,
            // even if each of them exists on its own.
            if (tipoImplementoAtividade == null)
            {
                return Resultado.Evento(
                    new Eventos.TipoImplementoAtividadeNaoEncontrado(request.TipoImplemento, request.Atividade));
            }

            // Each speed is converted on its own: null stays null, and a value such as 12.5
            // becomes new KilometrePerHour(12.5). The rpm values pass through unchanged, and this
            // handler does no range checks of its own.
            var eventos = tipoImplementoAtividade
                .DefinirCaracteristicas(
                    request.RpmMinimoTranslado,
                    request.RpmMaximoTranslado,
                    request.VelocidadeMinimaTranslado == null ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMinimaTranslado.Value),
                    request.VelocidadeMaximaTranslado == null ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMaximaTranslado.Value),
                    request.RpmMinimoTrabalho,
                    request.RpmMaximoTrabalho,
                    request.VelocidadeMinimaTrabalho == null ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMinimaTrabalho.Value),
                    request.VelocidadeMaximaTrabalho == null ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMaximaTrabalho.Value));

            // When the aggregate reports no change, the command returns no events and no unit of
            // work is opened.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The save happens only between Begin and Commit of this unit of work, and only the
            // aggregate is written.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTipoImplementoAtividade.Salvar(tipoImplementoAtividade, unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries the raw request numbers, not the converted KilometrePerHour values
            // or anything read back from the aggregate.
            return Resultado.Evento(
                new Eventos.CaracteristicasTipoImplementoAtividadeAlteradas(
                    request.TipoImplemento,
                    request.Atividade,
                    request.RpmMinimoTranslado,
                    request.RpmMaximoTranslado,
                    request.VelocidadeMinimaTranslado,
                    request.VelocidadeMaximaTranslado,
                    request.RpmMinimoTrabalho,
                    request.RpmMaximoTrabalho,
                    request.VelocidadeMinimaTrabalho,
                    request.VelocidadeMaximaTrabalho));
        }
    }
}
