/*
 * Handles the command that replaces a recipe's list of ingredient items. It loads the recipe
 * aggregate, converts the requested items into domain values and lets the aggregate decide whether
 * anything changed. Only when something changed does it build synchronization commands from the
 * request and start a sync session. It then saves the recipe and that session in one unit of work
 * and commits them together. A missing recipe yields a not-found event, an unchanged list yields
 * no event, and success yields an event that echoes the requested items.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Dominio.Aplicacao;
using System.Threading;
using Solribex.Dominio.Modelo;
using System.Linq;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.ComponenteRegistrador;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Application;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Receitas
{
    internal sealed class CasoUsoAlterarItemsReceita : CommandHandler<AlterarItemsReceita>
    {
        private readonly RepositorioReceita repositorioReceita;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceita comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarItemsReceita(
            RepositorioReceita repositorioReceita,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceita comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceita = repositorioReceita;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarItemsReceita request, CancellationToken cancellationToken)
        {
            Receita receita = await repositorioReceita
                .Restaurar(new IdentidadeReceita(request.Identidade), cancellationToken)
                .NoSync();

            if (receita == null)
            {
                return Resultado.Evento(new ReceitaNaoEncontrada(request.Identidade));
            }

            // Each requested item becomes a product identity plus a Porcentagem concentration.
            // When NovosItems is null, the ?. chain produces null, and that null goes through
            // OrEmptyIfNull before ToArray.
            ItemReceita[] itemReceita = (request
                .NovosItems?
                .Select(x => new ItemReceita(new IdentidadeProduto(x.Produto.Identidade), new Porcentagem(x.Concentracao))))
                .OrEmptyIfNull()
                .ToArray();

            var eventos = receita.AlterarItems(itemReceita);
            
            // The aggregate reports an unchanged list through a NenhumaAlteracaoFoiRealizada
            // event. Returning here skips both the sync session and any write.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // The session is awaited before the unit of work opens, so the synchronization
            // commands exist before anything is written.
            SessaoSincronizacao sincronizacao = await sincronizador
                .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken)
                .NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioReceita.Salvar(receita, unitOfWork.Context).NoSync();

                // Saving the sync session in the same context as the recipe puts both writes under
                // one Commit. If either save throws, the block is left without Commit being
                // called.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event's items are built straight from the request rather than from the
            // aggregate, with no fallback, so they are null when NovosItems is null.
            return Resultado.Evento(new ItemsReceitaAlterado(
                request.Identidade,
                request
                .NovosItems?
                .Select(x => new ItemReceitaReceitaAlterado(x.Produto.Identidade, x.Concentracao))
                .ToArray()));
        }
    }
}
