/*
 * Renames a product category by restoring it by identity and letting the aggregate apply the new
 * name. A name already used by another category is rejected. On success the category and the
 * synchronization commands built from the request are saved in one unit of work. Every outcome
 * comes back as events rather than exceptions: not found, no events for a no-op, duplicate name,
 * or renamed.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoCategoriaProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using NomeEntidade = Solribex.Dominio.Modelo.NomeEntidade;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.CategoriasProduto
{
    internal sealed class CasoUsoAlterarNomeCategoriaProduto : CommandHandler<AlterarNomeCategoriaProduto>
    {
        private readonly RepositorioCategoriaProduto repositorioCategoriaProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCategoriaProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeCategoriaProduto(
            RepositorioCategoriaProduto repositorioCategoriaProduto,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoCategoriaProduto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioCategoriaProduto = repositorioCategoriaProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarNomeCategoriaProduto request, CancellationToken cancellationToken)
        {
            // A null result from Restaurar means no category has that identity, and it is reported
            // as CategoriaProdutoNaoEncontrada.
            var categoriaProduto = await repositorioCategoriaProduto
                .Restaurar(new IdentidadeCategoriaProduto(request.Identidade), cancellationToken).NoSync();
            if (categoriaProduto is null)
                return Resultado.Evento(new CategoriaProdutoNaoEncontrada(request.Identidade));

            var nome = new NomeEntidade(request.NovoNome);
            // The aggregate decides whether anything changes. Renaming to the current name yields
            // NenhumaAlteracaoFoiRealizada and an empty result. Because this test runs first, such
            // a request never reaches the duplicate-name check, where its own name would be found.
            var eventos = categoriaProduto.AlterarNome(nome);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The aggregate has already been changed in memory at this point. On a duplicate the
            // method returns before Salvar, so the change is never persisted.
            if (await repositorioCategoriaProduto.NomeExiste(nome, cancellationToken).NoSync())
                return Resultado.Evento(new NomeCategoriaProdutoJaExiste(nome.Valor));

            // Synchronization is prepared before the unit of work opens but written only through
            // its Context, so the category change and its synchronization commands go into the
            // same commit.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioCategoriaProduto.Salvar(categoriaProduto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit is the last step in the block, so an exception from either Salvar leaves
                // it uncalled.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeCategoriaProdutoAlterado(
                request.Identidade, request.NovoNome));
        }
    }
}
