/*
 * Handles a command that changes the controller number configured for one recipe of an operational
 * contract. Handle looks the recipe up by recipe, service order and operation, returns a not-found
 * event if it is absent, and lets the aggregate decide whether the new number is a change. Only
 * when there is a real change does it build synchronization commands from the request and persist
 * them with the aggregate in one unit of work. The returned event repeats the request's values
 * rather than the aggregate's own events.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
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

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ReceitasContratoOperacional
{
    internal sealed class CasoUsoAlterarNumeroControladorReceitaContratoOperacional : CommandHandler<AlterarNumeroControladorReceitaContratoOperacional>
    {
        private readonly RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNumeroControladorReceitaContratoOperacional(
            RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceitaContratoOperacional = repositorioReceitaContratoOperacional;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNumeroControladorReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            var identidadeContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico), new IdentidadeOperacao(request.IdentidadeOperacao));
            var identidadeReceita = new IdentidadeReceita(request.IdentidadeReceita);

            // Restaurar yields null for an unknown key, and that case is handled before the
            // aggregate is touched.
            var receitaContratoOperacional = await repositorioReceitaContratoOperacional.Restaurar(new IdentidadeReceitaContratoOperacional(identidadeReceita, identidadeContratoOperacional), cancellationToken).NoSync();

            if (receitaContratoOperacional == null)
            {
                return Resultado.Evento(new ReceitaContratoOperacionalNaoEncontrada(request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao));
            }

            // A number without a value is forwarded as null; a present value such as 4 is wrapped
            // as new NumeroControladorConfiguracao(4) before it reaches the aggregate.
            var atuadorReceita = request.NovoNumeroControlador.HasValue ? new NumeroControladorConfiguracao(request.NovoNumeroControlador.Value) : null;
            var eventos = receitaContratoOperacional.AlterarNumeroControlador(atuadorReceita);

            // Returning no events here means an unchanged number leaves storage and
            // synchronization untouched and publishes nothing.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The commands come from the request itself, so the synchronization carries what was
            // asked for, and it is initialized outside the transaction.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must run before either Salvar uses unitOfWork.Context; the aggregate is
                // saved first, then the synchronization, and Commit follows only if both succeed.
                await unitOfWork.Begin().NoSync();
                await repositorioReceitaContratoOperacional.Salvar(receitaContratoOperacional, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // NovoNumeroControlador is passed on as received, including when it has no value.
            return Resultado.Evento(new NumeroControladorReceitaContratoOperacionalAlterado(request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.NovoNumeroControlador));
        }
    }
}
