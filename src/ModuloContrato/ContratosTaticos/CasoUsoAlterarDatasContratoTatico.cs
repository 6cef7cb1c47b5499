/*
 * Changes the start and end dates of a tactical contract, loaded by its micro-planning and
 * activity identities. A missing contract or an end date before the start date is answered with an
 * event rather than an exception. When neither date changes, nothing is returned or saved.
 * Otherwise the contract and its synchronization commands are saved in one unit of work, and the
 * new dates are reported.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosTaticos
{
    using System;

    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

    using Solribex.Domain.Application.Messaging;
    using Solribex.Domain.Application;
    using Solribex.Domain.Model;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;

    using ContratoTaticoEventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos;
    using ContratoTaticoMensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;

    internal sealed class CasoUsoAlterarDatasContratoTatico : CommandHandler<ContratoTaticoMensagens.AlterarDatasContratoTatico>
    {
        private readonly RepositorioContratoTatico repositorioContratoTatico;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarDatasContratoTatico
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

        public async Task<IEnumerable<EventMessage>> Handle(ContratoTaticoMensagens.AlterarDatasContratoTatico request, CancellationToken cancellationToken)
        {
            // The contract identity is built from both request identities. A null result from the
            // repository is the not-found case handled just below.
            var contratoTatico = await repositorioContratoTatico.Restaurar
            (
                new IdentidadeContratoTatico
                (
                    new IdentidadeMicroPlanejamento(request.IdentidadeMicroPlanejamento), new IdentidadeAtividade(request.IdentidadeAtividade)
                ),
                cancellationToken
            ).NoSync();

            if (Equals(contratoTatico, null))
            {
                return Resultado.Evento
                (
                    new ContratoTaticoEventos.ContratoTaticoNaoEncontrado(request.IdentidadeMicroPlanejamento, request.IdentidadeAtividade)
                );
            }

            // With nullable dates this comparison is false when either side is null, so a missing
            // start or end passes the check. The Value reads below therefore run only when both
            // dates are set. For example, a start on the 10th with an end on the 9th is rejected
            // here.
            if (request.DataFim < request.DataInicio)
            {
                return Resultado.Evento
                (
                    new ContratoTaticoEventos.NaoPermitidaDataFimMenorDataFimContratoTatico
                    (
                        request.IdentidadeMicroPlanejamento, request.IdentidadeAtividade, request.DataInicio.Value, request.DataFim.Value
                    )
                );
            }

            // The events from both date changes are gathered so that the no-change check sees both.
            var eventos = new List<DomainEvent>();

            // Start is changed before end, and both calls run even when the first one reports no
            // change.
            eventos.AddRange(contratoTatico.AlterarDataInicio(request.DataInicio));
            eventos.AddRange(contratoTatico.AlterarDataFim(request.DataFim));

            // Only when both dates report no change does the request return no events and save
            // nothing.
            if (eventos.FindAll(e => e is NenhumaAlteracaoFoiRealizada).Count == 2) return Resultado.NenhumEvento;

            // The synchronization is prepared from the request before the unit of work opens. It
            // is saved inside it, so the contract change and its synchronization commands use the
            // same context and the same commit.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must come before the saves, and Commit is only reached when both saves
                // complete without throwing.
                await unitOfWork.Begin().NoSync();
                await repositorioContratoTatico.Salvar(contratoTatico, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event reports the dates as they were requested, null ones included, rather than
            // reading them back from the contract.
            return Resultado.Evento
            (
                new ContratoTaticoEventos.DatasContratoTaticoAlterado
                (
                    request.IdentidadeMicroPlanejamento, request.IdentidadeAtividade, request.DataInicio, request.DataFim
                )
            );
        }
    }
}
