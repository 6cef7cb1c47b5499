/*
 * Sets the product total of an operational contract recipe. The recipe is found by its own
 * identity plus the service order and operation that make up the operational contract identity. A
 * missing recipe yields a not-found event, and when the aggregate reports no change nothing is
 * saved or returned. Otherwise the aggregate and its synchronization commands are stored in one
 * unit of work, and the new total is reported.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ReceitasContratoOperacional
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

    using Solribex.Domain.Application.Messaging;
    using Solribex.Domain.Application;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;

    using ReceitaContratoOperacionalMensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;

    internal sealed class CasoUsoAlterarTotalProdutoReceitaContratoOperacional : CommandHandler<ReceitaContratoOperacionalMensagens.AlterarTotalProdutoReceitaContratoOperacional>
    {
        private readonly RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarTotalProdutoReceitaContratoOperacional
        (
            RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioReceitaContratoOperacional = repositorioReceitaContratoOperacional;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReceitaContratoOperacionalMensagens.AlterarTotalProdutoReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            // The operational contract identity is a composite of service order and operation.
            // Paired with the recipe identity, it forms the key passed to Restaurar.
            var identidadeContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico),new IdentidadeOperacao(request.IdentidadeOperacao));
            var identidadeReceita = new IdentidadeReceita(request.IdentidadeReceita);

            var receitaContratoOperacional = await repositorioReceitaContratoOperacional
                .Restaurar(new IdentidadeReceitaContratoOperacional(identidadeReceita,identidadeContratoOperacional), cancellationToken).NoSync();

            if (Equals(receitaContratoOperacional, null))
            {
                return
                    Resultado.Evento
                    (
                        new ReceitaContratoOperacionalMensagens.Eventos.ReceitaContratoOperacionalNaoEncontrada
                        (
                            request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao
                        )
                    );
            }

            // An absent total in the request becomes a null QuantidadeProduto, so the aggregate
            // receives null instead of a value. A total of 12.5 becomes a QuantidadeProduto
            // holding 12.5.
            var quantidadeProduto = request.NovoTotalProduto.HasValue? new QuantidadeProduto(request.NovoTotalProduto.Value) : (QuantidadeProduto)null;
            var eventos = receitaContratoOperacional.AlterarTotalProduto(quantidadeProduto);

            // Any NenhumaAlteracaoFoiRealizada among the aggregate's events ends the request with
            // no events, before synchronization or storage begin.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // Prepared from the request outside the unit of work, then saved in the same context
            // as the aggregate so both are committed together.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must come before the saves, and Commit is only reached if both saves
                // complete without throwing.
                await unitOfWork.Begin().NoSync();
                await repositorioReceitaContratoOperacional.Salvar(receitaContratoOperacional, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries the raw nullable total from the request, not the value object, so
            // an absent total is reported as null.
            return
                Resultado.Evento
                (
                    new ReceitaContratoOperacionalMensagens.Eventos.TotalProdutoReceitaContratoOperacionalAlterado
                    (
                        request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao, request.NovoTotalProduto
                    )
                );
        }
    }
}
