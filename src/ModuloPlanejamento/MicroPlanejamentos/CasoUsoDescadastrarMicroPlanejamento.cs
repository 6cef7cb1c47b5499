/*
 * Deletes a micro-planning only when it exists and nothing references it. The reference count
 * comes from a query sent over the bus, not from the repository. When both checks pass, the
 * removal and its synchronization records are written in one unit of work and
 * MicroPlanejamentoDescadastrado is returned. Otherwise a single rejection event comes back and
 * nothing is written.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.MicroPlanejamentos
{

    internal sealed class CasoUsoDescadastrarMicroPlanejamento: CommandHandler<DescadastrarMicroPlanejamento>
    {

        /// <summary>
        /// Used only to send the query that totals the references to the micro-planning.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarMicroPlanejamento(Bus bus, RepositorioMicroPlanejamento repositorioMicroPlanejamento, Sincronizador sincronizador, ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarMicroPlanejamento request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeMicroPlanejamento(request.Identidade);

            var microPlanejamento = await repositorioMicroPlanejamento.Restaurar(identidade, cancellationToken).NoSync();
            // An unknown identity is reported as not found before the reference query is sent.
            if (microPlanejamento is null)
                return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(request.Identidade));

            var referenciasMicroPlanejamento = await CalcularReferenciasMicroPlanejamento(identidade, cancellationToken).NoSync();
            // Any positive total blocks removal: a Total of 0 proceeds, while a Total of 3 returns
            // NaoPermitidoDescadastrarMicroPlanejamentoComSubordinados and writes nothing.
            if (referenciasMicroPlanejamento.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarMicroPlanejamentoComSubordinados(identidade.Valor));

            // Synchronization commands are prepared before the unit of work opens; only their
            // Salvar runs inside it.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMicroPlanejamento.Remover(microPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Remover and the synchronization save share unitOfWork.Context, and Commit is
                // reached only after both finish, so the deletion and synchronization data are
                // committed together.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new MicroPlanejamentoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Sends ObterSomaReferenciasMicroPlanejamento through the bus and returns its task without
        /// awaiting it; Handle awaits the SomaReferenciasMicroPlanejamento reply.
        /// </summary>
        private Task<SomaReferenciasMicroPlanejamento> CalcularReferenciasMicroPlanejamento(IdentidadeMicroPlanejamento identidade, CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasMicroPlanejamento(identidade.Valor), cancellationToken);
        }

    }

}
