/*
 * Removes a tactical contract. The contract is loaded by its micro-plan and activity pair. A bus
 * query then counts what still references it, and removal is refused while that count is positive.
 * Otherwise a synchronization session is started, and the removal and the session are saved under
 * one unit of work. The final event describes the removed contract using the name, dates and open
 * state it held when loaded.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
#pragma warning disable 1591

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosTaticos
{
    internal sealed class CasoUsoDescadastrarContratoTatico : CommandHandler<DescadastrarContratoTatico>
    {
        /// <summary>
        /// The bus is used only to send the reference-count query.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioContratoTatico repositorioContratoTatico;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarContratoTatico
        (
            Bus bus,
            RepositorioContratoTatico repositorioContratoTatico,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.bus = bus;
            this.repositorioContratoTatico = repositorioContratoTatico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarContratoTatico request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeContratoTatico(new IdentidadeMicroPlanejamento(request.IdentidadeMicroPlanejamento),
                                                          new IdentidadeAtividade(request.IdentidadeAtividade));

            // The identity is built once and reused by both the load and the reference query.
            ContratoTatico contratoTatico = await repositorioContratoTatico.Restaurar(identidade, cancellationToken).NoSync();

            if (contratoTatico == null)
            {
                return Resultado.Evento(new ContratoTaticoNaoEncontrado(request.IdentidadeMicroPlanejamento,
                                                                        request.IdentidadeAtividade));
            }

            // Any Total above zero blocks removal; for example, a Total of 2 returns
            // NaoPermitidoDescadastrarContratoTaticoComSubordinados and nothing is written.
            SomaReferenciasContratoTatico referenciasContratoTatico = await CalcularReferenciasContratoTatico(identidade, cancellationToken).NoSync();
            if (referenciasContratoTatico.Total > 0)
            {
                return Resultado.Evento(new NaoPermitidoDescadastrarContratoTaticoComSubordinados
                (
                    request.IdentidadeMicroPlanejamento,
                    request.IdentidadeAtividade
                ));
            }

            // The session is started only after both the existence check and the reference check
            // have passed.
            SessaoSincronizacao sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                                   .NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Removal and the session save share one context, and Commit runs only if both
                // finish without throwing.
                await repositorioContratoTatico.Remover(contratoTatico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // These values come from the aggregate that is still in memory after removal, so the
            // event reports what was deleted.
            return Resultado.Evento(new ContratoTaticoDescadastrado(request.IdentidadeMicroPlanejamento,
                                                                    request.IdentidadeAtividade,
                                                                    contratoTatico.Nome?.Valor,
                                                                    contratoTatico.DataInicio,
                                                                    contratoTatico.DataFim,
                                                                    contratoTatico.EstaAberto ?
                                                                    StatusContrato.Aberto :
                                                                    StatusContrato.Fechado));
        }

        /// <summary>
        /// The query carries the identity's two integer values, the same ones the request supplied.
        /// </summary>
        private Task<SomaReferenciasContratoTatico> CalcularReferenciasContratoTatico(IdentidadeContratoTatico identidade, CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasContratoTatico(identidade.MicroPlanejamento.Valor, identidade.Atividade.Valor), cancellationToken);
        }
    }
}
