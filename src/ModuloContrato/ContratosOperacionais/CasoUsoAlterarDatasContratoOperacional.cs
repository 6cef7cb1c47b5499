/*
 * Changes the start and end dates of an operational contract. The contract is restored by its
 * composite identity of service order and operation, and a missing contract or an end before the
 * start returns a single failure event without saving. Otherwise both dates are applied to the
 * aggregate. Unless both setters report no change, the contract and the synchronization commands
 * built from the request are saved in one unit of work, and a dates-changed event carrying the
 * requested dates is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosOperacionais
{
    [Transient]
    internal sealed class CasoUsoAlterarDatasContratoOperacional : CommandHandler<AlterarDatasContratoOperacional>
    {
        private readonly RepositorioContratoOperacional repositorioContratoOperacional;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarDatasContratoOperacional(
            RepositorioContratoOperacional repositorioContratoOperacional,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioContratoOperacional = repositorioContratoOperacional;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarDatasContratoOperacional request,
            CancellationToken cancellationToken)
        {
            var contratoOperacional = await repositorioContratoOperacional.Restaurar(
                new IdentidadeContratoOperacional(
                    new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                    new IdentidadeOperacao(request.IdentidadeOperacao)),
                cancellationToken).NoSync();

            if (contratoOperacional == null)
            {
                return Resultado.Evento(
                    new ContratoOperacionalNaoEncontrado(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao));
            }

            // This runs before either setter, so a rejected request leaves the aggregate
            // untouched. Both dates must be present for the check: with a start on day 10 and an
            // end on day 5 the event is returned. If either date is null the comparison is
            // skipped, and a lone date is not compared here with the stored one.
            if (request.DataFim.HasValue && request.DataInicio.HasValue &&
                (request.DataFim.Value < request.DataInicio.Value))
            {
                return Resultado.Evento(
                    new NaoPermitidaDataFimMenorDataFimContratoOperacional(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.DataInicio!.Value,
                        request.DataFim!.Value));
            }

            var eventos = new List<DomainEvent>();

            // The events of both setters are kept only to count no-change markers; they are not
            // returned to the caller.
            eventos.AddRange(contratoOperacional.AlterarDataInicio(request.DataInicio));

            eventos.AddRange(contratoOperacional.AlterarDataFim(request.DataFim));

            // Only if both setters report no change is nothing saved; one unchanged date sent
            // alongside a new one still saves the new one.
            if (eventos.FindAll(e => e is NenhumaAlteracaoFoiRealizada).Count == 2)
                return Resultado.NenhumEvento;

            // Synchronization is initialized from the request's commands before the unit of work
            // is opened; only its saving below joins the transaction.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            using var unitOfWork = unitOfWorkFactory.Create(cancellationToken);

            // Contract and synchronization are both saved through the same unit-of-work context,
            // and Commit runs only after both succeed. An exception in either save leaves Commit
            // unreached when the using block disposes the unit of work.
            await unitOfWork.Begin().NoSync();

            await repositorioContratoOperacional.Salvar(contratoOperacional, unitOfWork.Context).NoSync();

            await sincronizacao.Salvar(unitOfWork.Context).NoSync();

            unitOfWork.Commit();

            return Resultado.Evento(
                new DatasContratoOperacionalAlterado(
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.DataInicio,
                    request.DataFim));
        }
    }
}
