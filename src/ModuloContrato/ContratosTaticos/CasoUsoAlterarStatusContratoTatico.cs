/*
 * Opens or closes a tactical contract to match the requested status. The contract is loaded by its
 * micro-plan and activity pair, and the matching aggregate operation is called. If that operation
 * reports a change, a synchronization session is started and the contract and session are saved
 * under one unit of work. A missing contract or an unchanged status ends the call early with an
 * event or no event, and nothing is persisted.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
#pragma warning disable 1591

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosTaticos
{
    internal sealed class CasoUsoAlterarStatusContratoTatico : CommandHandler<AlterarStatusContratoTatico>
    {
        private readonly RepositorioContratoTatico repositorioContratoTatico;
        /// <summary>
        /// The synchronizer and the command provider work as a pair: the provider turns the request
        /// into commands, and the synchronizer opens a session for them.
        /// </summary>
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarStatusContratoTatico
        (
            RepositorioContratoTatico repositorioContratoTatico,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioContratoTatico = repositorioContratoTatico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarStatusContratoTatico request, CancellationToken cancellationToken)
        {
            // A null result from the repository is read as "not found", and the integer ids from
            // the request are echoed back in that event.
            ContratoTatico contratoTatico = await repositorioContratoTatico
                .Restaurar(new IdentidadeContratoTatico(new IdentidadeMicroPlanejamento(request.IdentidadeMicroPlanejamento),
                                                        new IdentidadeAtividade(request.IdentidadeAtividade)),
                           cancellationToken).NoSync();

            if (contratoTatico == null)
            {
                return Resultado.Evento(new ContratoTaticoNaoEncontrado(request.IdentidadeMicroPlanejamento,
                                                                        request.IdentidadeAtividade));
            }

            // Only StatusContrato.Aberto opens the contract; every other value leads to Fechar,
            // not just Fechado.
            DomainEventCollection eventos = request.NovoStatus == StatusContrato.Aberto ?
                                            contratoTatico.Abrir() :
                                            contratoTatico.Fechar();

            // Asking to open an already open contract yields NenhumaAlteracaoFoiRealizada, so the
            // handler stops here without writing or synchronizing.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The session is started only after a real change is known, so no synchronization work
            // happens for a no-op request.
            SessaoSincronizacao sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                                   .NoSync();

            // Commit is reached only if both saves complete without throwing.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioContratoTatico.Salvar(contratoTatico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries the requested status as given, not a value read back from the
            // aggregate.
            return Resultado.Evento(new StatusContratoTaticoAlterado(request.IdentidadeMicroPlanejamento,
                                                                     request.IdentidadeAtividade,
                                                                     request.NovoStatus));
        }
    }
}
