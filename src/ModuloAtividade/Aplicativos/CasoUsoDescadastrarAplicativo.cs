/*
 * Deregisters an application, refusing when it does not exist or when anything still references
 * it. The reference total comes from a query sent over the bus. Only a total of zero lets the
 * handler prepare synchronization commands and remove the aggregate, and the removal and the sync
 * record are written through one unit of work. Each outcome is returned as a single event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Aplicativos
{
    internal sealed class CasoUsoDescadastrarAplicativo : CommandHandler<DescadastrarAplicativo>
    {
        /// <summary>
        /// Used only to query the reference total for the application.
        /// </summary>
        private readonly Bus _bus;
        private readonly RepositorioAplicativo _repositorioAplicativo;
        private readonly Sincronizador _sincronizador;
        private readonly ProvedorComandosSincronizacaoAplicativo _comandosSincronizacao;
        private readonly UnitOfWorkFactory _unitOfWorkFactory;

        public CasoUsoDescadastrarAplicativo(
            Bus bus,
            RepositorioAplicativo repositorioAplicativo,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoAplicativo comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            _bus = bus;
            _repositorioAplicativo = repositorioAplicativo;
            _sincronizador = sincronizador;
            _comandosSincronizacao = comandosSincronizacao;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarAplicativo request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeAplicativo(request.Identidade);

            // The aggregate is restored before references are counted, so a missing application
            // reports not found instead of a reference conflict.
            var aplicativo = await _repositorioAplicativo.Restaurar(identidade, cancellationToken).NoSync();

            if (aplicativo == default)
                return Resultado.Evento(new AplicativoNaoEncontrado(request.Identidade));

            var referenciasAplicativo = await CalcularReferenciasAplicativo(identidade, cancellationToken).NoSync();
            // Any positive total blocks removal. For example, a total of 3 returns the
            // subordinates event and nothing is written.
            if (referenciasAplicativo.Total > 0L)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarAplicativoComSubordinados(identidade.Valor));
            }

            // Sync commands are initialized only after both checks pass, outside the unit of work.
            var sincronizacao = await _sincronizador.Inicializar(_comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = _unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The restored aggregate is handed to Remover. The removal shares the unit of
                // work's context and Commit with the sync record.
                await _repositorioAplicativo.Remover(aplicativo, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            return Resultado.Evento(new AplicativoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Sends ObterSomaReferenciasAplicativo with the raw identity value and returns the bus's
        /// Task directly, without awaiting it here.
        /// </summary>
        private Task<SomaReferenciasAplicativo> CalcularReferenciasAplicativo(IdentidadeAplicativo identidade, CancellationToken cancellationToken)
            => _bus.Send(new ObterSomaReferenciasAplicativo(identidade.Valor), cancellationToken);
    }
}
