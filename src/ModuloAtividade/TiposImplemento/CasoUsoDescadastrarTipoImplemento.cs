/*
 * Deletes an implement type, but only when it exists and nothing refers to it. The handler
 * restores the aggregate by identity and stops with a not-found event when it is missing. It then
 * sends a query through the bus to count references and stops with a refusal event when the total
 * is positive. Otherwise it prepares synchronization commands from the request, removes the
 * aggregate and saves the synchronization record in the same unit of work, and commits. Every
 * outcome is reported as a returned event rather than an exception.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplemento
{
    internal sealed class CasoUsoDescadastrarTipoImplemento :
        CommandHandler<DescadastrarTipoImplemento>
    {
        private readonly Bus bus;
        private readonly RepositorioTipoImplemento repositorioTipoImplemento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarTipoImplemento(
            Bus bus,
            RepositorioTipoImplemento repositorioTipoImplemento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTipoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioTipoImplemento = repositorioTipoImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarTipoImplemento request, CancellationToken cancellationToken)
        {
            // The same typed identity is used both to restore the aggregate and to build the
            // reference query, so the two steps always refer to the same record.
            var identidade = new IdentidadeTipoImplemento(request.Identidade);

            var tipoImplemento = await repositorioTipoImplemento
                .Restaurar(identidade, cancellationToken)
                .NoSync();

            // A missing aggregate ends the command here with a not-found event built from the raw
            // request value, and nothing is written.
            if (tipoImplemento == null)
                return Resultado.Evento(new TipoImplementoNaoEncontrado(request.Identidade));

            var referenciasTipoImplemento = await CalcularReferenciasTipoImplemento(identidade, cancellationToken).NoSync();

            // Deletion is allowed only at a total of zero; a total of 1 or more returns the
            // refusal event instead.
            if (referenciasTipoImplemento.Total > 0)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarTipoImplementoComSubordinados(identidade.Valor));
            }

            // Synchronization is prepared before the unit of work opens and only after both checks
            // have passed, so a refused command never creates synchronization data.
            var sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                .NoSync();

            // Begin must run before any write, and both writes use unitOfWork.Context, so the
            // removal and the synchronization record are finalized together by the single Commit.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTipoImplemento.Remover(tipoImplemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new TipoImplementoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// The reference count comes from a bus query rather than from this repository, and Handle
        /// checks only its Total.
        /// </summary>
        private Task<SomaReferenciasTipoImplemento> CalcularReferenciasTipoImplemento(
            IdentidadeTipoImplemento identidade,
            CancellationToken cancellationToken)
            => bus.Send(new ObterSomaReferenciasTipoImplemento(identidade.Valor), cancellationToken);
    }
}
