/*
 * Registers a new tactical contract for a micro-plan and activity pair. The raw request is first
 * turned into domain values once, and those values feed both validation and creation. PreValidacao
 * runs its checks in a fixed order and returns the first failure as a single event; a null result
 * means every check passed. Only then does the private Handle build the aggregate and start a
 * synchronization session. It adds the contract and saves the session under one unit of work, and
 * reports the stored values back in a ContratoTaticoCadastrado event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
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
    internal sealed class CasoUsoCadastrarContratoTatico : CommandHandler<CadastrarContratoTatico>
    {
        private readonly RepositorioContratoTatico repositorioContratoTatico;
        /// <summary>
        /// These three repositories are only read, during pre-validation; the tactical-contract
        /// repository is the only one written.
        /// </summary>
        private readonly RepositorioContratoEstrategico repositorioContratoEstrategico;
        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        private readonly RepositorioAtividade repositorioAtividade;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarContratoTatico
        (
            RepositorioContratoTatico repositorioContratoTatico,
            RepositorioContratoEstrategico repositorioContratoEstrategico,
            RepositorioMicroPlanejamento repositorioMicroPlanejamento,
            RepositorioAtividade repositorioAtividade,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoContratoTatico comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioContratoTatico = repositorioContratoTatico;
            this.repositorioContratoEstrategico = repositorioContratoEstrategico;
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.repositorioAtividade = repositorioAtividade;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// The public entry point converts the request, validates it, and passes the same identity
        /// values on to the private overload.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarContratoTatico request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.IdentidadeMicroPlanejamento,
                                          request.IdentidadeAtividade,
                                          request.Nome,
                                          request.DataInicio,
                                          request.DataFim,
                                          request.Status);

            // A non-null result from PreValidacao is returned unchanged, and nothing is created or
            // synchronized.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            // The identity is built from the same values that the duplicate check already used.
            var identidade = new IdentidadeContratoTatico(atributos.MicroPlanejamento, atributos.Atividade);

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// The checks run in this order: name uniqueness, strategic contract, activity exists,
        /// micro-plan exists, and no existing contract for the pair.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            // An unnamed contract skips the uniqueness check, so several unnamed contracts pass
            // this step.
            if (atributos.Nome != null)
            {
                bool nomeFoiEncontrado = await repositorioContratoTatico.NomeExiste(atributos.Nome, cancellationToken).NoSync();
                if (nomeFoiEncontrado) return Resultado.Evento(new NomeContratoTaticoJaExiste(atributos.Nome.Valor));
            }

            // Both aggregates are loaded before either is checked for null, because the
            // strategic-contract check needs both of them.
            Atividade atividade = await repositorioAtividade.Restaurar(atributos.Atividade, cancellationToken).NoSync();
            MicroPlanejamento microPlanejamento = await repositorioMicroPlanejamento.Restaurar(atributos.MicroPlanejamento, cancellationToken).NoSync();

            if (microPlanejamento != null && atividade != null)
            {
                // The strategic identity uses the micro-plan's Planejamento and the activity's
                // TipoAtividade. For example, micro-plan 7 in plan 3 with activity 12 of type 5
                // requires a strategic contract (3, 5).
                bool contratoEstrategicoFoiEncontrado = await repositorioContratoEstrategico.Existe
                (
                    new IdentidadeContratoEstrategico
                    (
                        new IdentidadePlanejamento(microPlanejamento.Planejamento.Valor),
                        new IdentidadeTipoAtividade(atividade.TipoAtividade.Valor)
                    ),
                    cancellationToken
                ).NoSync();

                // The strategic check runs only when both aggregates were found; otherwise the
                // missing-entity checks below report the failure instead.
                if (!contratoEstrategicoFoiEncontrado)
                {
                    return Resultado.Evento(new ContratoEstrategicoNaoEncontrado(microPlanejamento.Planejamento.Valor, atividade.TipoAtividade.Valor));
                }
            }

            // A missing activity is reported before a missing micro-plan, so when both are absent
            // only AtividadeNaoEncontrada is returned.
            bool atividadeFoiEncontrada = atividade != null;
            if (!atividadeFoiEncontrada) return Resultado.Evento(new AtividadeNaoEncontrada(atributos.Atividade.Valor));

            bool microPlanejamentoFoiEncontrada = microPlanejamento != null;
            if (!microPlanejamentoFoiEncontrada) return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(atributos.MicroPlanejamento.Valor));

            // The contract's identity is the micro-plan and activity pair, so a second contract for
            // the same pair is rejected here instead of being added.
            bool contratoTaticoFoiEncontrado = await repositorioContratoTatico.Existe(new IdentidadeContratoTatico(atributos.MicroPlanejamento, atributos.Atividade), cancellationToken).NoSync();
            if (contratoTaticoFoiEncontrado) return Resultado.Evento(new ContratoTaticoJaExiste(atributos.MicroPlanejamento.Valor, atributos.Atividade.Valor));

            // For this reference return type default is null, which the caller reads as "no
            // errors".
            return default;
        }

        /// <summary>
        /// This overload does the creation and persistence once validation has succeeded.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle
        (
            IdentidadeContratoTatico identidade,
            Atributos atributos,
            CadastrarContratoTatico request,
            CancellationToken cancellationToken
        )
        {
            // The pre-validation has found no contract with this identity.
            var contratoTatico = new ContratoTatico(identidade,
                                                    atributos.Nome,
                                                    atributos.DataInicio,
                                                    atributos.DataFim,
                                                    atributos.EstaAberto);

            // The session is started before the unit of work opens, and it is saved in the same
            // context as the new contract.
            SessaoSincronizacao sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                                   .NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Adicionar is used rather than Salvar because the contract is new.
                await repositorioContratoTatico.Adicionar(contratoTatico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event is built from the aggregate, and Nome?.Valor allows a null name. Because
            // EstaAberto is mapped back to a status, any requested value other than Aberto is
            // reported as Fechado.
            return Resultado.Evento(new ContratoTaticoCadastrado(contratoTatico.Identidade.MicroPlanejamento.Valor,
                                                                 contratoTatico.Identidade.Atividade.Valor,
                                                                 contratoTatico.Nome?.Valor,
                                                                 contratoTatico.DataInicio,
                                                                 contratoTatico.DataFim,
                                                                 contratoTatico.EstaAberto ?
                                                                 StatusContrato.Aberto :
                                                                 StatusContrato.Fechado));
        }

        /// <summary>
        /// Converts the raw request fields into domain types once, so the validation and the
        /// constructor work from identical values.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeAtividade Atividade;
            public readonly IdentidadeMicroPlanejamento MicroPlanejamento;
            public readonly NomeEntidade Nome;
            public readonly DateTime? DataInicio;
            public readonly DateTime? DataFim;
            public readonly bool EstaAberto;

            public Atributos
            (
                int microPlanejamento,
                int atividade,
                string nome,
                DateTime? dataInicio,
                DateTime? dataFim,
                StatusContrato status
            )
            {
                MicroPlanejamento = new IdentidadeMicroPlanejamento(microPlanejamento);
                Atividade = new IdentidadeAtividade(atividade);
                // A null name stays null instead of being wrapped, and the uniqueness check relies
                // on this to skip unnamed contracts.
                Nome = nome != null ? new NomeEntidade(nome) : null;
                DataInicio = dataInicio;
                DataFim = dataFim;
                // Only Aberto gives true; Fechado or any other status value gives false.
                EstaAberto = status == StatusContrato.Aberto;
            }
        }
    }
}
