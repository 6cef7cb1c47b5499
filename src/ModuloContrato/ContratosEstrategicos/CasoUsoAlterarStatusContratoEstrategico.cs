/*
 * Opens or closes a strategic contract, which is identified by the pair of plan and activity type
 * in the command. The handler restores the aggregate, calls Abrir or Fechar depending on the
 * requested status, and returns no event when the aggregate reports nothing changed. Otherwise it
 * initializes a synchronization session from the request and saves the aggregate and the session
 * through one unit of work context, committing once. It then reports the requested status back as
 * an event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;
using Dados = Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosEstrategicos
{
    [InjetarUnidadeOfTrabalho]
    internal sealed class CasoUsoAlterarStatusContratoEstrategico
        : CommandHandler<AlterarStatusContratoEstrategico>
    {
        private readonly RepositorioContratoEstrategico repositorioContratoEstrategico;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarStatusContratoEstrategico(RepositorioContratoEstrategico repositorioContratoEstrategico, Sincronizador sincronizador, ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioContratoEstrategico = repositorioContratoEstrategico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Returns a not-found event, Resultado.NenhumEvento when nothing changed, or a single
        /// status-changed event after the commit.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarStatusContratoEstrategico request, CancellationToken cancellationToken)
        {
            // A null result means no contract is stored under the given plan and activity type
            // pair.
            ContratoEstrategico? contratoEstrategico =
                await repositorioContratoEstrategico.Restaurar(new IdentidadeContratoEstrategico(new IdentidadePlanejamento(request.IdentidadePlanejamento), new IdentidadeTipoAtividade(request.IdentidadeTipoAtividade)), cancellationToken).NoSync();

            if (contratoEstrategico == null)
            {
                return Resultado.Evento(new ContratoEstrategicoNaoEncontrado(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade));
            }

            // Only Dados.StatusContrato.Aberto calls Abrir; every other value takes the Fechar
            // branch. For example, Fechado leads to Fechar.
            var eventos = request.Status == Dados.StatusContrato.Aberto ? contratoEstrategico.Abrir() : contratoEstrategico.Fechar();
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler returns before
            // any synchronization or persistence takes place.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The session is initialized from the request before the unit of work is created, so
            // this step runs outside it.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();
            // The aggregate and the session are saved through the same context, and Commit comes
            // last; an exception in either save skips Commit, and the using block disposes the
            // unit of work.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioContratoEstrategico.Salvar(contratoEstrategico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries request.Status as sent, not a value read back from the aggregate.
            return Resultado
                .Evento(new StatusContratoEstrategicoAlterado(request.IdentidadePlanejamento, request.IdentidadeTipoAtividade, request.Status));
        }
    }
}
