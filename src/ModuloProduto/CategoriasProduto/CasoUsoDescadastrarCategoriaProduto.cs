/*
 * Removes a product category only when nothing references it, and stores the removal together with
 * synchronization data. Handle restores the category and then sends
 * ObterSomaReferenciasCategoriaProduto over the bus to get a reference total. It refuses removal
 * when that total is positive. Otherwise it starts a synchronization session and removes the
 * category and saves the session in one unit of work before returning
 * CategoriaProdutoDescadastrada.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoCategoriaProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.CategoriasProduto
{
    internal sealed class CasoUsoDescadastrarCategoriaProduto
        : CommandHandler<Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.DescadastrarCategoriaProduto>
    {
        private readonly Bus bus;
        private readonly RepositorioCategoriaProduto repositorioCategoriaProduto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCategoriaProduto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarCategoriaProduto(Bus bus,
                                                  RepositorioCategoriaProduto repositorioCategoriaProduto,
                                                  Sincronizador sincronizador,
                                                  ProvedorComandosSincronizacaoCategoriaProduto comandosSincronizacao,
                                                  UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioCategoriaProduto = repositorioCategoriaProduto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto.DescadastrarCategoriaProduto request, CancellationToken cancellationToken)
        {
            // A single identity value object is built here and reused for restoring, counting
            // references and the refusal event.
            IdentidadeCategoriaProduto identidade = new IdentidadeCategoriaProduto(request.Identidade);

            CategoriaProduto categoriaProduto = await repositorioCategoriaProduto.Restaurar(identidade,
                                                                                            cancellationToken).NoSync();
            // A missing category returns before any reference query is sent over the bus.
            if (categoriaProduto == null)
                return Resultado.Evento(new CategoriaProdutoNaoEncontrada(request.Identidade));

            SomaReferenciasCategoriaProduto referenciasCategoriaProduto = await CalcularReferenciasCategoriaProduto(identidade,
                                                                                                                     cancellationToken).NoSync();

            // Any positive total blocks removal. For example, Total 3 returns
            // NaoPermitidoDescadastrarCategoriaProdutoComSubordinados, while Total 0 continues to
            // the removal.
            if (referenciasCategoriaProduto.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarCategoriaProdutoComSubordinados(identidade.Valor));

            // The session is started only after both checks pass, so a refused removal prepares no
            // synchronization commands.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Removal and the session save share unitOfWork.Context, and the one Commit below
                // confirms both. An exception before Commit skips it.
                await repositorioCategoriaProduto.Remover(categoriaProduto, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }
            return Resultado.Evento(new CategoriaProdutoDescadastrada(request.Identidade));
        }
        /// <summary>
        /// The reference total comes from a query sent through the bus, not from the category
        /// repository. The bus task is returned directly without awaiting it here.
        /// </summary>
        private Task<SomaReferenciasCategoriaProduto> CalcularReferenciasCategoriaProduto(IdentidadeCategoriaProduto identidade,
                                                                                          CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasCategoriaProduto(identidade.Valor),
                                cancellationToken);
        }
    }
}
