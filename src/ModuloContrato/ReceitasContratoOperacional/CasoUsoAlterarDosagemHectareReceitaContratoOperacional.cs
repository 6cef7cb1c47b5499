/*
 * Handles a command that changes the per-hectare dosage of one recipe within an operational
 * contract. Handle restores the aggregate by a composite key built from the recipe, the service
 * order and the operation. It returns early with a not-found event when the aggregate is missing,
 * or with no events when the aggregate reports no change. Otherwise it builds synchronization
 * commands from the request and saves the aggregate and the synchronization in one unit of work.
 * The single event it returns is built from the request.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using System.Collections.Generic;
using System.Threading.Tasks;
using CancellationToken = System.Threading.CancellationToken;
using Dosagem = Solribex.Capacidade.Dominio.Estrutura.Modelo.Dosagem;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ReceitasContratoOperacional
{
    internal sealed class CasoUsoAlterarDosagemHectareReceitaContratoOperacional : CommandHandler<AlterarDosagemHectareReceitaContratoOperacional>
    {
        private readonly RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional;
        private readonly UnitOfWorkFactory unitOfWorkFactory;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao;

        public CasoUsoAlterarDosagemHectareReceitaContratoOperacional(
            RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceitaContratoOperacional = repositorioReceitaContratoOperacional;
            this.unitOfWorkFactory = unitOfWorkFactory;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarDosagemHectareReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            // The contract key pairs the service order with the operation; together with the
            // recipe identity it forms the composite key the repository restores by.
            var identidadeContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico), new IdentidadeOperacao(request.IdentidadeOperacao));
            var identidadeReceita = new IdentidadeReceita(request.IdentidadeReceita);

            var receitaContratoOperacional = await repositorioReceitaContratoOperacional.Restaurar(new IdentidadeReceitaContratoOperacional(identidadeReceita, identidadeContratoOperacional), cancellationToken).NoSync();

            if (receitaContratoOperacional == null)
            {
                return Resultado.Evento(new ReceitaContratoOperacionalNaoEncontrada(request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao));
            }

            // A request without a value passes null to the aggregate instead of being rejected;
            // for example, a value of 2.5 becomes new Dosagem(2.5).
            var dosagem = request.NovaDosagem.HasValue ? new Dosagem(request.NovaDosagem.Value) : null;
            var eventos = receitaContratoOperacional.AlterarDosagem(dosagem);

            // The aggregate's events are only checked for this marker; when it is present, nothing
            // is saved and no synchronization is started.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is prepared before the unit of work opens, so only its Salvar call
            // runs inside the transaction, next to the aggregate save.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioReceitaContratoOperacional.Salvar(receitaContratoOperacional, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit is reached only when both saves complete, so the aggregate change and the
                // synchronization record are committed together.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new DosagemHectareReceitaContratoOperacionalAlterado(request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.NovaDosagem));
        }
    }
}
