/*
 * Removes an existing ReceitaMissao, the record linking a receita to a mission. Handle builds the
 * composite identity from the request ids and restores the aggregate. If the aggregate is absent,
 * it returns ReceitaMissaoNaoEncontrada and changes nothing. Otherwise it builds and initializes
 * synchronization commands from the request, then removes the aggregate and saves the
 * synchronization in one unit of work. After the commit it returns ReceitaMissaoDescadastrada with
 * the removed record's values.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.ReceitasMissao
{
    internal sealed class CasoUsoDescadastrarReceitaMissao :
        CommandHandler<DescadastrarReceitaMissao>
    {
        private readonly Bus bus;
        private readonly RepositorioReceitaMissao repositorioReceitaMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarReceitaMissao(
            Bus bus,
            RepositorioReceitaMissao repositorioReceitaMissao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioReceitaMissao = repositorioReceitaMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            DescadastrarReceitaMissao request,
            CancellationToken cancellationToken)
        {
            // This uses the same four-id key as the other ReceitaMissao handlers. Service order
            // and operation form the contract part, talhao completes the mission, and receita
            // completes the ReceitaMissao identity.
            var identidadeMissao = new IdentidadeMissao(
                new IdentidadeContratoOperacional(
                    new IdentidadeOrdemServico(request.IdentidadeOrdemServico),
                    new IdentidadeOperacao(request.IdentidadeOperacao)),
                new IdentidadeTalhao(request.IdentidadeTalhao));
            var identidadeReceita = new IdentidadeReceita(request.IdentidadeReceita);

            var receitaMissao = await this.repositorioReceitaMissao.Restaurar(
                new IdentidadeReceitaMissao(
                    identidadeReceita,
                    identidadeMissao),
                cancellationToken).NoSync();

            // A missing record is reported as an event rather than an exception, and no
            // synchronization is started.
            if (receitaMissao == null)
            {
                return Resultado.Evento(
                    new ReceitaMissaoNaoEncontrada(
                        request.IdentidadeReceita,
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao));
            }

            // There is no no-change check here: once found, the ReceitaMissao is always removed
            // and synchronized unless a step throws.
            var sincronizacao = await this.sincronizador.Inicializar(
                this.comandosSincronizacao.CriarComandos(
                    request),
                cancellationToken).NoSync();

            // Remover and the synchronization save share unitOfWork.Context, and Commit follows
            // both. An exception skips Commit, and the using block disposes the unit of work.
            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioReceitaMissao.Remover(
                    receitaMissao,
                    unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(
                    unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event reads NumeroControlador, Dosagem and TotalProduto from the aggregate
            // restored earlier. It therefore reports the values the record held when it was
            // removed, with null where none was set.
            return Resultado.Evento(
                new ReceitaMissaoDescadastrada(
                    request.IdentidadeReceita,
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.IdentidadeTalhao,
                    receitaMissao.NumeroControlador?.Valor,
                    receitaMissao.Dosagem?.Valor,
                    receitaMissao.TotalProduto?.Valor));
        }
    }
}
