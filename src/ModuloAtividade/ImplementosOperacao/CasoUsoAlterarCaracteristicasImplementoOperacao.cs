/*
 * Handles a command that sets the rpm and speed ranges for transfer (translado) and for work
 * (trabalho) on an existing implement–operation pair. It restores the aggregate by the composite
 * identity of implement and operation, and passes the new values to DefinirCaracteristicas. If the
 * events it returns include NenhumaAlteracaoFoiRealizada, the handler stops without saving.
 * Otherwise it prepares a synchronization from commands derived from the request. It then saves
 * the aggregate and that synchronization in one unit of work and returns an event echoing the
 * request.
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
    using Solribex.Mathematics.Model.Dimensions.Speed;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoAlterarCaracteristicasImplementoOperacao : CommandHandler<AlterarCaracteristicasImplementoOperacao>
    {
        private readonly RepositorioImplementoOperacao repositorioImplementoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;
        public CasoUsoAlterarCaracteristicasImplementoOperacao(RepositorioImplementoOperacao repositorioImplementoOperacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioImplementoOperacao = repositorioImplementoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }
        public async Task<IEnumerable<EventMessage>> Handle(AlterarCaracteristicasImplementoOperacao request, CancellationToken cancellationToken)
        {
            var identidadeOperacao = new IdentidadeOperacao(request.Operacao);
            var identidadeImplemento = new IdentidadeImplemento(request.Implemento);
            // The identity is composite, implement first and operation second. A null result means
            // the pair is not registered: the handler then reports ImplementoOperacaoNaoEncontrado
            // with the raw ids and touches neither the synchronization nor storage.
            var implementoOperacao = await repositorioImplementoOperacao.Restaurar(new IdentidadeImplementoOperacao(identidadeImplemento, identidadeOperacao), cancellationToken).NoSync();
            if (implementoOperacao == null)
            {
                return Resultado.Evento(new ImplementoOperacaoNaoEncontrado(request.Implemento, request.Operacao));
            }
            // Each nullable speed is wrapped in KilometrePerHour only when it has a value, because
            // calling .Value on an empty nullable throws. For example, 12.5 becomes
            // KilometrePerHour(12.5) and null stays null. Rpm values pass unchanged. The argument
            // order is translado min/max rpm, translado min/max speed, then the same four for
            // trabalho.
            var eventos = implementoOperacao.DefinirCaracteristicas(request.RpmMinimoTranslado, request.RpmMaximoTranslado, request.VelocidadeMinimaTranslado.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMinimaTranslado.Value), request.VelocidadeMaximaTranslado.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMaximaTranslado.Value), request.RpmMinimoTrabalho, request.RpmMaximoTrabalho, request.VelocidadeMinimaTrabalho.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMinimaTrabalho.Value), request.VelocidadeMaximaTrabalho.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(request.VelocidadeMaximaTrabalho.Value));
            // Returning here skips both synchronization and persistence, so an unchanged request
            // leaves no trace and emits no event.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;
            // The synchronization is built before the unit of work opens, but it is only written
            // inside it, through the same context as the aggregate.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must run before either write. Both writes share unitOfWork.Context, so the
                // single Commit below covers the aggregate and the synchronization together.
                await unitOfWork.Begin().NoSync();
                await repositorioImplementoOperacao.Salvar(implementoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event carries the request's raw nullable floats, not values read back from the
            // aggregate.
            return Resultado.Evento(new CaracteristicasImplementoOperacaoAlteradas(request.Implemento, request.Operacao, request.RpmMinimoTranslado, request.RpmMaximoTranslado, request.VelocidadeMinimaTranslado, request.VelocidadeMaximaTranslado, request.RpmMinimoTrabalho, request.RpmMaximoTrabalho, request.VelocidadeMinimaTrabalho, request.VelocidadeMaximaTrabalho));
        }
    }
}
