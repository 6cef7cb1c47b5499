/*
 * Renames a tactical contract. The contract is loaded by its micro-plan and activity pair, and the
 * aggregate is asked to change its name. Only when something changed is a synchronization session
 * started, and then the contract and that session are saved in one unit of work. The session is
 * started before the unit of work opens, so both writes share one context and one commit. Every
 * outcome, including a missing contract, comes back as a returned event rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos;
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
    internal sealed class CasoUsoAlterarNomeContratoTatico : CommandHandler<AlterarNomeContratoTatico>
    {
        private readonly RepositorioContratoTatico repositorioContratoTatico;
        /// <summary>
        /// The synchronization commands come from the same request, so the session describes
        /// exactly this rename.
        /// </summary>
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeContratoTatico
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

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeContratoTatico request, CancellationToken cancellationToken)
        {
            // The identity is rebuilt from the request's two integer ids, and a null result is
            // treated as a missing contract.
            ContratoTatico contratoTatico = await repositorioContratoTatico
                .Restaurar(new IdentidadeContratoTatico(new IdentidadeMicroPlanejamento(request.IdentidadeMicroPlanejamento),
                                                        new IdentidadeAtividade(request.IdentidadeAtividade)),
                           cancellationToken).NoSync();

            if (contratoTatico == null)
            {
                return Resultado.Evento(new ContratoTaticoNaoEncontrado(request.IdentidadeMicroPlanejamento,
                                                                        request.IdentidadeAtividade));
            }

            // A null new name reaches the aggregate as null, so NomeEntidade is never constructed
            // from null.
            var novoNome = request.NovoNome is null ? null : new NomeEntidade(request.NovoNome);
            DomainEventCollection eventos = contratoTatico.AlterarNome(novoNome);

            // When the aggregate reports no change, the handler returns before any synchronization
            // or unit of work exists, so nothing is written.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            SessaoSincronizacao sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                                   .NoSync();

            // Commit is reached only after both saves finish without throwing.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The contract is saved before the session, and both use the same unit-of-work
                // context.
                await repositorioContratoTatico.Salvar(contratoTatico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The reported name is the raw request string, not a value read back from the
            // aggregate.
            return Resultado.Evento(new NomeContratoTaticoAlterado(request.IdentidadeMicroPlanejamento,
                                                                   request.IdentidadeAtividade,
                                                                   request.NovoNome));
        }
    }
}
