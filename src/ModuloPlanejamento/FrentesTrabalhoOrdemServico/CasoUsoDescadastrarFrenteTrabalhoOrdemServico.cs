/*
 * Handles the DescadastrarFrenteTrabalhoOrdemServico command by removing an existing link between
 * a FrenteTrabalho and an OrdemServico. Handle builds the composite identity straight from the
 * request ids and restores the aggregate. A null result ends the call with
 * FrenteTrabalhoOrdemServicoNaoEncontrado. Otherwise it prepares synchronization commands, removes
 * the aggregate and saves the synchronization data in one unit of work, commits, and reports
 * FrenteTrabalhoOrdemServicoDescadastrado.
 */
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico.Eventos;
using Solribex.Domain.Application;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application.Messaging;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoOrdemServico
{
    internal sealed class CasoUsoDescadastrarFrenteTrabalhoOrdemServico : 
        CommandHandler<DescadastrarFrenteTrabalhoOrdemServico>
    {
        readonly Bus bus;
        readonly RepositorioFrenteTrabalhoOrdemServico repositorioFrenteTrabalhoOrdemServico;

        readonly Sincronizador sincronizador;
        readonly ProvedorComandosSincronizacaoFrenteTrabalhoOrdemServico comandosSincronizacao;
        readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarFrenteTrabalhoOrdemServico(
            Bus bus,
            RepositorioFrenteTrabalhoOrdemServico repositorioFrenteTrabalhoOrdemServico,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalhoOrdemServico comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioFrenteTrabalhoOrdemServico = repositorioFrenteTrabalhoOrdemServico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// No separate existence check is made on the FrenteTrabalho or the OrdemServico; a failed
        /// restore of the link is the only not-found case.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarFrenteTrabalhoOrdemServico request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeFrenteTrabalhoOrdemServico(
                new IdentidadeFrenteTrabalho(
                    request.IdentidadeFrenteTrabalho),
                new IdentidadeOrdemServico(
                    request.IdentidadeOrdemServico));

            var frenteTrabalhoOrdemServico =
                await repositorioFrenteTrabalhoOrdemServico.Restaurar(identidade, cancellationToken).NoSync();

            // A null from Restaurar means no link exists for this pair, so nothing is written and
            // no synchronization is started.
            if (frenteTrabalhoOrdemServico == null)
                return Resultado.Evento(
                    new FrenteTrabalhoOrdemServicoNaoEncontrado(
                        request.IdentidadeFrenteTrabalho,
                        request.IdentidadeOrdemServico));

            // Runs only after the aggregate was found, so no synchronization is set up for a pair
            // that does not exist.
            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Removal and the synchronization save use the same context, so both are committed
                // together.
                await repositorioFrenteTrabalhoOrdemServico.Remover(frenteTrabalhoOrdemServico, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event echoes the request ids rather than the restored aggregate's identity;
            // these match, because the restore used that same pair.
            return Resultado.Evento(
                new FrenteTrabalhoOrdemServicoDescadastrado(
                    request.IdentidadeFrenteTrabalho,
                    request.IdentidadeOrdemServico));
        }
    }
}
