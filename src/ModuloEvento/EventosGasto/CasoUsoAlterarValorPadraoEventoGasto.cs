/*
 * Changes or clears the default value of an expense event. The handler loads the aggregate, wraps
 * the optional new value, and passes it to the aggregate. If anything changed, it stores the
 * aggregate and the synchronization commands built from the request in one unit of work. It
 * returns a not-found event, no events, or an event with the requested value.
 */
using System.Threading;
using System.Threading.Tasks;

using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosGasto
{
    internal sealed class CasoUsoAlterarValorPadraoEventoGasto : CommandHandler<AlterarValorPadraoEventoGasto>
    {
        private readonly RepositorioEventoGasto repositorioEventoGasto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarValorPadraoEventoGasto(
            RepositorioEventoGasto repositorioEventoGasto,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoGasto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoGasto = repositorioEventoGasto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarValorPadraoEventoGasto request, CancellationToken cancellationToken)
        {
            var eventoGasto = await repositorioEventoGasto.Restaurar(new IdentidadeEventoGasto(request.Identidade), cancellationToken).NoSync();

            // An unknown identity returns EventoGastoNaoEncontrado, and nothing is saved.
            if (eventoGasto == null)
                return Resultado.Evento(new EventoGastoNaoEncontrado(request.Identidade));

            // A request without a value leaves valorPadrao as null, and AlterarValorPadrao
            // receives null. A value of 12.5 is wrapped as new ValorPadrao(12.5f).
            ValorPadrao valorPadrao = null;
            if (request.NovoValorPadrao.HasValue)
                valorPadrao = new ValorPadrao(request.NovoValorPadrao.Value);

            var eventos = eventoGasto.AlterarValorPadrao(valorPadrao);
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler skips
            // synchronization and persistence entirely.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin comes first, and the aggregate and the synchronization commands are saved
                // through the same context. Commit is reached only if both saves succeed.
                // Otherwise the using block disposes the uncommitted unit of work.
                await unitOfWork.Begin().NoSync();
                await repositorioEventoGasto.Salvar(eventoGasto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // request.NovoValorPadrao is passed through as the nullable value it is, so a cleared
            // value is reported as null.
            return Resultado.Evento(new ValorPadraoEventoGastoAlterado(request.Identidade, request.NovoValorPadrao));
        }
    }
}
