/*
 * Handles the command that removes the link between a work front and a micro-planning. It rebuilds
 * the pair identity from the request and restores the link, returning a not-found event when the
 * link is absent. Otherwise it creates a synchronization session and, in one unit of work, removes
 * the link and saves the session. It returns an event built from the request's identities.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento
{
    internal sealed class CasoUsoDescadastrarFrenteTrabalhoMicroPlanejamento : CommandHandler<DescadastrarFrenteTrabalhoMicroPlanejamento>
    {
        private readonly Bus bus;
        private readonly RepositorioFrenteTrabalhoMicroPlanejamento repositorioFrenteTrabalhoMicroPlanejamento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalhoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarFrenteTrabalhoMicroPlanejamento(
            Bus bus,
            RepositorioFrenteTrabalhoMicroPlanejamento repositorioFrenteTrabalhoMicroPlanejamento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalhoMicroPlanejamento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioFrenteTrabalhoMicroPlanejamento = repositorioFrenteTrabalhoMicroPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarFrenteTrabalhoMicroPlanejamento request, CancellationToken cancellationToken)
        {
            // The front identity comes first and the micro-planning second, the same order used
            // when the link is registered.
            var identidade = new IdentidadeFrenteTrabalhoMicroPlanejamento(new IdentidadeFrenteTrabalho(request.IdentidadeFrenteTrabalho), new IdentidadeMicroPlanejamento(request.IdentidadeMicroPlanejamento));

            FrenteTrabalhoMicroPlanejamento frenteTrabalhoMicroPlanejamento = await repositorioFrenteTrabalhoMicroPlanejamento.Restaurar(identidade, cancellationToken).NoSync();
            // For a missing link there is no removal and no synchronization. The event carries
            // both raw integers, so the caller sees which pair was not found.
            if (frenteTrabalhoMicroPlanejamento == null)
                return Resultado.Evento(new FrenteTrabalhoMicroPlanejamentoNaoEncontrado(request.IdentidadeFrenteTrabalho, request.IdentidadeMicroPlanejamento));

            // The session is initialized before the unit of work, so its data can be saved in the
            // same context as the removal.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFrenteTrabalhoMicroPlanejamento.Remover(frenteTrabalhoMicroPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit is reached only if the removal and the session save both complete. An
                // exception from either one leaves the using block before this line.
                unitOfWork.Commit();
            }

            // The event is built from the request values and not from the removed aggregate; both
            // hold the same two identities.
            return Resultado.Evento(new FrenteTrabalhoMicroPlanejamentoDescadastrado(request.IdentidadeFrenteTrabalho, request.IdentidadeMicroPlanejamento));
        }
    }
}
