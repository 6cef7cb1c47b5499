/*
 * Handles the DescadastrarFrenteTrabalhoPlanejamento command by removing an existing link between
 * a FrenteTrabalho and a Planejamento. Handle builds the composite identity from the request ids
 * and restores the aggregate, returning FrenteTrabalhoPlanejamentoNaoEncontrado when nothing is
 * found. Otherwise it prepares synchronization commands, then removes the aggregate and saves the
 * synchronization data in a single unit of work, commits, and reports
 * FrenteTrabalhoPlanejamentoDescadastrado.
 */
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento.Eventos;
using Solribex.Domain.Application;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application.Messaging;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoPlanejamento
{
    internal sealed class CasoUsoDescadastrarFrenteTrabalhoPlanejamento : 
        CommandHandler<DescadastrarFrenteTrabalhoPlanejamento>
    {
        readonly Bus bus;
        readonly RepositorioFrenteTrabalhoPlanejamento repositorioFrenteTrabalhoPlanejamento;

        readonly Sincronizador sincronizador;
        readonly ProvedorComandosSincronizacaoFrenteTrabalhoPlanejamento comandosSincronizacao;
        readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarFrenteTrabalhoPlanejamento(
            Bus bus,
            RepositorioFrenteTrabalhoPlanejamento repositorioFrenteTrabalhoPlanejamento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalhoPlanejamento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioFrenteTrabalhoPlanejamento = repositorioFrenteTrabalhoPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Only the link itself is looked up; the FrenteTrabalho and the Planejamento are not
        /// checked on their own.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarFrenteTrabalhoPlanejamento request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeFrenteTrabalhoPlanejamento(
                new IdentidadeFrenteTrabalho(
                    request.IdentidadeFrenteTrabalho),
                new IdentidadePlanejamento(
                    request.IdentidadePlanejamento));

            var frenteTrabalhoPlanejamento =
                await repositorioFrenteTrabalhoPlanejamento.Restaurar(identidade, cancellationToken).NoSync();

            // Null from Restaurar means the pair is not linked, so the call ends before any
            // synchronization or write.
            if (frenteTrabalhoPlanejamento == null)
                return Resultado.Evento(
                    new FrenteTrabalhoPlanejamentoNaoEncontrado(
                        request.IdentidadeFrenteTrabalho,
                        request.IdentidadePlanejamento));

            // Prepared only after the aggregate is found, and before the transaction opens.
            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Removal and the synchronization save share the context, so they commit or fail
                // together.
                await repositorioFrenteTrabalhoPlanejamento.Remover(frenteTrabalhoPlanejamento, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event reports the request ids; they match the removed aggregate, since it was
            // restored by that same pair.
            return Resultado.Evento(
                new FrenteTrabalhoPlanejamentoDescadastrado(
                    request.IdentidadeFrenteTrabalho,
                    request.IdentidadePlanejamento));
        }
    }
}
