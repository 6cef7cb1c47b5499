/*
 * Renames a product by restoring it by identity, letting the aggregate apply the name and
 * rejecting a name already in use. It then saves the product and the synchronization commands
 * built from the request in one unit of work. Results are events: ProdutoNaoEncontrado, no events,
 * NomeProdutoJaExiste or NomeProdutoAlterado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using NomeEntidade = Solribex.Dominio.Modelo.NomeEntidade;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Produtos
{
    internal sealed class CasoUsoAlterarNomeProduto : CommandHandler<AlterarNomeProduto>
    {
        private readonly RepositorioProduto repositorioProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeProduto(
            RepositorioProduto repositorioProduto,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoProduto comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioProduto = repositorioProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeProduto request, CancellationToken cancellationToken)
        {
            var produto = await repositorioProduto
                .Restaurar(new IdentidadeProduto(request.Identidade), cancellationToken).NoSync();
            if (produto is null)
                return Resultado.Evento(new ProdutoNaoEncontrado(request.Identidade));

            var nome = new NomeEntidade(request.NovoNome);
            // Setting the name the product already has makes AlterarNome report
            // NenhumaAlteracaoFoiRealizada, so the handler returns no events. Because this runs
            // before the uniqueness check, such a request is never flagged as a duplicate of its
            // own name.
            var eventos = produto.AlterarNome(nome);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The uniqueness check runs only for a real rename and before anything is saved. On a
            // hit the in-memory change is simply dropped.
            if (await repositorioProduto.NomeExiste(nome, cancellationToken).NoSync())
                return Resultado.Evento(new NomeProdutoJaExiste(nome.Valor));

            // Synchronization commands are derived from the request itself and saved through the
            // same Context as the product, so both land in one commit.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioProduto.Salvar(produto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event echoes the request's raw NovoNome, not the NomeEntidade built from it.
            return Resultado.Evento(new NomeProdutoAlterado(
                request.Identidade, request.NovoNome));
        }
    }
}
