/*
 * Changes the start and end dates of a mission identified by the service order, operation and
 * talhao ids. Handle restores the mission aggregate from RepositorioMissao. It rejects a missing
 * mission, or an end date earlier than the start date, and otherwise applies both dates to the
 * aggregate. When at least one date actually changed, it builds synchronization commands from the
 * request. It then saves the mission and the synchronization inside one unit of work and commits.
 * The events it returns are built from the request values, not from the events the aggregate
 * emits.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model.Extensions;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.Missoes
{
    internal sealed class CasoUsoAlterarDatasMissao :
        CommandHandler<AlterarDatasMissao>
    {
        private readonly RepositorioMissao repositorioMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarDatasMissao(
            RepositorioMissao repositorioMissao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoMissao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMissao = repositorioMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarDatasMissao request,
            CancellationToken cancellationToken)
        {
            // The mission key is composite: an IdentidadeContratoOperacional made of the service
            // order and operation ids, paired with the talhao id. The same three request ids are
            // echoed in every event this method returns.
            var identidadeContratoOperacional = new IdentidadeContratoOperacional(
                new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                new IdentidadeOperacao(request.IdentidadeOperacao));
            var identidadeTalhao = new IdentidadeTalhao(request.IdentidadeTalhao);

            var missao = await this.repositorioMissao.Restaurar(
                new IdentidadeMissao(identidadeContratoOperacional,identidadeTalhao),
                cancellationToken).NoSync();

            // A null from Restaurar is reported as a MissaoNaoEncontrada event rather than an
            // exception, and nothing is saved or synchronized.
            if (missao == null)
            {
                return Resultado.Evento(
                    new MissaoNaoEncontrada(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao));
            }

            // The order check runs only when both dates are given. For example, start day 10 with
            // end day 5 is rejected, while a null end with any start skips this check and goes
            // straight to the aggregate.
            if (request.NovaDataInicio != null && request.NovaDataFim != null
                && request.NovaDataFim < request.NovaDataInicio)
            {
                return Resultado.Evento(
                    new NaoPermitidaDataFimMenorDataFimMissao(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao,
                        request.NovaDataInicio,
                        request.NovaDataFim));
            }

            // Both requested dates are applied to the aggregate.
            var eventosDataInicio = missao.AlterarDataInicio(request.NovaDataInicio);
            // The events returned by both calls serve only the no-change test below and are never
            // passed back to the caller.
            var eventos = missao.AlterarDataFim(
                request.NovaDataFim);

            // If both dates are unchanged, nothing is saved and no event is returned.
            if (eventosDataInicio.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>() && eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization commands are created from the request and initialized before the
            // unit of work opens. This lets their Salvar be written into the same unit-of-work
            // Context as the mission.
            var sincronizacao = await this.sincronizador.Inicializar(
                this.comandosSincronizacao.CriarComandos(
                    request),
                cancellationToken).NoSync();

            // Commit runs only after both saves finish. If either awaited step throws, Commit is
            // skipped and the using block disposes the unit of work.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioMissao.Salvar(
                    missao,
                    unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(
                    unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event echoes the requested dates, nulls included, instead of reading
            // them back from the aggregate.
            return Resultado.Evento(
                new DatasMissaoAlteradas(
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.IdentidadeTalhao,
                    request.NovaDataInicio,
                    request.NovaDataFim));
        }
    }
}
