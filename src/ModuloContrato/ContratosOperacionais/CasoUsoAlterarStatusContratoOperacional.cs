/*
 * Opens or closes an operational contract according to the requested status. The contract is
 * restored by service order and operation, with a not-found event if it is absent. The aggregate's
 * open or close result then decides whether anything changed. On a change, synchronization
 * commands built from the request are initialized, the contract and synchronization are saved in
 * one unit of work and committed, and a status-changed event with the requested status is
 * returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosOperacionais
{
    [Transient]
    internal sealed class CasoUsoAlterarStatusContratoOperacional : CommandHandler<AlterarStatusContratoOperacional>
    {
        private readonly RepositorioContratoOperacional repositorioContratoOperacional;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarStatusContratoOperacional(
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarStatusContratoOperacional request,
            CancellationToken cancellationToken)
        {
            var contratoOperacional = await repositorioContratoOperacional.Restaurar(
                new IdentidadeContratoOperacional(
                    new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                    new IdentidadeOperacao(request.IdentidadeOperacao)),
                cancellationToken).NoSync();

            // A null restore result returns the not-found event before any change or save.
            if (contratoOperacional == null)
            {
                return Resultado.Evento(
                    new ContratoOperacionalNaoEncontrado(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao));
            }

            // Only StatusContrato.Aberto calls Abrir, and any other value calls Fechar, so every
            // value other than Aberto is treated as a close request.
            var eventos = request.Status == StatusContrato.Aberto
                ? contratoOperacional.Abrir()
                : contratoOperacional.Fechar();

            // Any no-change event in the aggregate's result ends the call with no events and no
            // save.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Initialized only after a real change is confirmed and before the unit of work opens;
            // only its save below runs within the transaction.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            using var unitOfWork = unitOfWorkFactory.Create(cancellationToken);

            await unitOfWork.Begin().NoSync();

            // The contract is saved before the synchronization data, on the same context. Commit
            // is reached only when both saves complete without throwing.
            await repositorioContratoOperacional.Salvar(contratoOperacional, unitOfWork.Context).NoSync();

            await sincronizacao.Salvar(unitOfWork.Context).NoSync();

            unitOfWork.Commit();

            // The event reports the requested status, not one read back from the contract.
            return Resultado.Evento(
                new StatusContratoOperacionalAlterado(
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.Status));
        }
    }
}
