/*
 * Removes a strategic contract, identified by the pair of plan and activity type, but only when
 * nothing references it. The handler restores the aggregate and then asks the bus for the sum of
 * its references. It refuses removal with an event carrying the contract's current data when that
 * sum is positive. Otherwise it initializes a synchronization session from the request and removes
 * the aggregate. The session is saved through the same unit of work context, and the data the
 * contract had is reported.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Infrastructure.DependencyInversion;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosEstrategicos
{
    [InjetarUnidadeOfTrabalho]
    internal sealed class CasoUsoDescadastrarContratoEstrategico
        : CommandHandler<DescadastrarContratoEstrategico>
    {
        /// <summary>
        /// Used only to send the reference-sum query in CalcularReferenciasContratoEstrategico.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioContratoEstrategico repositorioContratoEstrategico;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarContratoEstrategico(Bus bus,
            RepositorioContratoEstrategico repositorioContratoEstrategico,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioContratoEstrategico = repositorioContratoEstrategico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarContratoEstrategico request, CancellationToken cancellationToken)
        {
            // The target-typed new(...) calls build the plan and activity type identities from the
            // two integers in the request.
            IdentidadeContratoEstrategico identidade = new(new(request.IdentidadePlanejamento), new(request.IdentidadeTipoAtividade));

            ContratoEstrategico? contratoEstrategico = await repositorioContratoEstrategico.Restaurar(identidade, cancellationToken).NoSync();
            if (contratoEstrategico == null)
            {
                return Resultado.Evento(new ContratoEstrategicoNaoEncontrado(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade));
            }

            // References are queried only after the contract was found, so a missing contract
            // reports not found without sending the query.
            SomaReferenciasContratoEstrategico referenciasContratoEstrategico = await CalcularReferenciasContratoEstrategico(identidade, cancellationToken).NoSync();
            // Any positive Total blocks removal, for example Total 3 gives the rejection event; a
            // Total of 0 or below lets removal proceed.
            if (referenciasContratoEstrategico.Total > 0)
            {
                // The rejection event carries the stored name, dates, and status, with EstaAberto
                // mapped to Aberto or Fechado.
                return Resultado.Evento(new NaoPermitidoDescadastrarContratoEstrategicoComSubordinados(
                    identidade.Planejamento.Valor,
                    identidade.TipoAtividade.Valor,
                    contratoEstrategico.Nome?.Valor,
                    contratoEstrategico.DataInicio,
                    contratoEstrategico.DataFim,
                    contratoEstrategico.EstaAberto ? StatusContrato.Aberto : StatusContrato.Fechado));
            }

            // The session is initialized from the request before the unit of work is created.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            // Remover and the session save share one context and Commit is last; if either throws,
            // Commit is skipped and the using block disposes the unit of work.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioContratoEstrategico.Remover(contratoEstrategico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The identities come from the request and the remaining fields from the in-memory
            // aggregate, read after Remover; the name may be null.
            return Resultado
                .Evento(new ContratoEstrategicoDescadastrado(request.IdentidadePlanejamento,
                    request.IdentidadeTipoAtividade,
                    contratoEstrategico.Nome?.Valor,
                    contratoEstrategico.DataInicio,
                    contratoEstrategico.DataFim,
                    contratoEstrategico.EstaAberto ? StatusContrato.Aberto : StatusContrato.Fechado));
        }

        /// <summary>
        /// Sends ObterSomaReferenciasContratoEstrategico with the two raw integers over the bus and
        /// returns the SomaReferenciasContratoEstrategico it gets back; Handle uses only its Total.
        /// </summary>
        private Task<SomaReferenciasContratoEstrategico> CalcularReferenciasContratoEstrategico(IdentidadeContratoEstrategico identidade, CancellationToken cancellationToken)
            => bus.Send<SomaReferenciasContratoEstrategico>(new ObterSomaReferenciasContratoEstrategico(identidade.Planejamento.Valor, identidade.TipoAtividade.Valor), cancellationToken);
    }
}
