/*
 * Removes a recipe from an operational contract. The record is loaded by recipe, service order and
 * operation, and a not-found event is returned if it is absent. Otherwise the removal and its
 * synchronization commands are written in one unit of work, and a removal event is returned
 * carrying the values the record held.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ReceitasContratoOperacional
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

    using Solribex.Domain.Application.Messaging;
    using Solribex.Domain.Application;
    using Solribex.Dominio.Aplicacao;

    using ReceitaContratoOperacionalMensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;

    internal sealed class CasoUsoDescadastrarReceitaContratoOperacional : CommandHandler<ReceitaContratoOperacionalMensagens.DescadastrarReceitaContratoOperacional>
    {
        private readonly Bus bus;

        private readonly RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarReceitaContratoOperacional
        (
            Bus bus,
            RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.bus = bus;
            this.repositorioReceitaContratoOperacional = repositorioReceitaContratoOperacional;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReceitaContratoOperacionalMensagens.DescadastrarReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            // These three request values form the composite key, the same shape used when
            // registering. Only a recipe registered for that exact service order and operation is
            // found.
            var identidadeContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(request.IdentidadeOrdemServico), new IdentidadeOperacao(request.IdentidadeOperacao));
            var identidadeReceita = new IdentidadeReceita(request.IdentidadeReceita);
            var receitaContratoOperacional = await repositorioReceitaContratoOperacional
                .Restaurar(new IdentidadeReceitaContratoOperacional(identidadeReceita,identidadeContratoOperacional),cancellationToken).NoSync();

            // A null restore is the only failure case here; no other check is made before removal.
            if (Equals(receitaContratoOperacional, null))
            {
                return Resultado.Evento
                (
                    new ReceitaContratoOperacionalMensagens.Eventos.ReceitaContratoOperacionalNaoEncontrada
                    (
                        request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao
                    )
                );
            }

            // Prepared from the request before the unit of work opens, then saved in the same
            // context as the removal so both share one commit.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must precede Remover, and Commit is only reached when the removal and the
                // synchronization save complete without throwing.
                await unitOfWork.Begin().NoSync();
                await repositorioReceitaContratoOperacional.Remover(receitaContratoOperacional, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The aggregate loaded before removal is still in memory, so its dosage, total and
            // controller number can be reported after it is removed from the store. Values that
            // are null appear as null.
            return Resultado.Evento
            (
                new ReceitaContratoOperacionalMensagens.Eventos.ReceitaContratoOperacionalDescadastrada
                (
                    request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao,
                    receitaContratoOperacional.Dosagem?.Valor, receitaContratoOperacional.TotalProduto?.Valor, receitaContratoOperacional.NumeroControlador?.Valor
                )
            );
        }
    }
}
