/*
 * Registers a new ReceitaMissao linking an existing receita to an existing mission, with optional
 * NumeroControlador, Dosagem and TotalProduto. Handle first converts the request's primitives into
 * the value objects held by the Atributos struct. PreValidacao then checks, through read-only
 * repositories, that both the receita and the mission exist. When both do, the private Handle
 * overload creates the aggregate, sets its three optional values and initializes synchronization
 * commands from the request. It adds the aggregate and saves the synchronization in one unit of
 * work, then returns ReceitaMissaoCadastrada with the values read back from the aggregate.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using QuantidadeProdutoLegacy = Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto.QuantidadeProduto;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.ReceitasMissao
{
    internal sealed class CasoUsoCadastrarReceitaMissao :
        CommandHandler<CadastrarReceitaMissao>
    {
        private readonly RepositorioReceitaMissao repositorioReceitaMissao;
        /// <summary>
        /// These read repositories serve only the existence checks; the new aggregate itself is
        /// written through repositorioReceitaMissao.
        /// </summary>
        private readonly RepositorioLeituraReceita repositorioReceita;
        private readonly RepositorioLeituraMissao repositorioMissao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarReceitaMissao(
            RepositorioReceitaMissao repositorioReceitaMissao,
            RepositorioLeituraReceita repositorioReceita,
            RepositorioLeituraMissao repositorioMissao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaMissao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioReceitaMissao = repositorioReceitaMissao;
            this.repositorioMissao = repositorioMissao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.repositorioReceita = repositorioReceita;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            CadastrarReceitaMissao request,
            CancellationToken cancellationToken)
        {
            // All value-object construction happens once here, so PreValidacao and the aggregate
            // setup share the same identities and values.
            var atributos = new Atributos(
                    request.IdentidadeReceita,
            request.IdentidadeOrdemServico,
            request.IdentidadeOperacao,
            request.IdentidadeTalhao,
            request.NumeroControlador,
            request.DosagemHectare,
            request.TotalProduto);

            // PreValidacao returns null when both checks pass and an event list otherwise. It is
            // the null, not an empty list, that lets execution continue.
            var erros = await this.PreValidacao(atributos,request,cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeReceitaMissao(
                atributos.Receita,
                atributos.Missao);

            return await this.Handle(
                identidade,
                atributos,
                request,
                cancellationToken).NoSync();
        }

        /// <summary>
        /// Checks run in order, receita first. When both records are missing, only
        /// ReceitaNaoEncontrada is returned and the mission lookup is never made.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(
            Atributos atributos,
            CadastrarReceitaMissao request,
            CancellationToken cancellationToken)
        {
            var receitaFoiEncontrada = await this.repositorioReceita.Existe(
                atributos.Receita,
                cancellationToken).NoSync();

            if (!receitaFoiEncontrada)
            {
                // ReceitaNaoEncontrada carries only the receita id, taken back out of the value
                // object through Valor.
                return Resultado.Evento(
                    new ReceitaNaoEncontrada(
                        atributos.Receita.Valor));
            }

            var missaoFoiEncontrada = await this.repositorioMissao.Existe(
                atributos.Missao,
                cancellationToken).NoSync();

            if (!missaoFoiEncontrada)
            {
                // This MissaoNaoEncontrada is the Missoes event, the same one
                // CasoUsoAlterarDatasMissao returns, carrying the three mission ids from the
                // request.
                return Resultado.Evento(
                    new Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes.Eventos.MissaoNaoEncontrada(
                        request.IdentidadeOrdemServico,
                        request.IdentidadeOperacao,
                        request.IdentidadeTalhao));
            }

            return null;
        }

        /// <summary>
        /// This overload does the writing and relies on PreValidacao having already passed.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeReceitaMissao identidade,
            Atributos atributos,
            CadastrarReceitaMissao request,
            CancellationToken cancellationToken)
        {
            var receitaMissao = new ReceitaMissao(
                identidade);

            // The events returned by the three setters are discarded. A null argument goes
            // straight to each setter, and whatever the aggregate keeps is read back for the
            // result event.
            receitaMissao.AlterarNumeroControlador(
                atributos.NumeroControlador);

            receitaMissao.AlterarDosagem(
                atributos.Dosagem);

            receitaMissao.AlterarTotalProduto(
                atributos.TotalProduto);

            var sincronizacao = await this.sincronizador.Inicializar(
                this.comandosSincronizacao.CriarComandos(
                    request),
                cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioReceitaMissao.Adicionar(
                    receitaMissao,
                    unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(
                    unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // Values come from the aggregate via ?.Valor, so an attribute left null in the request
            // appears as null in the event.
            return Resultado.Evento(
                new ReceitaMissaoCadastrada(
                    request.IdentidadeReceita,
                    request.IdentidadeOrdemServico,
                    request.IdentidadeOperacao,
                    request.IdentidadeTalhao,
                    receitaMissao.NumeroControlador?.Valor,
                    receitaMissao.Dosagem?.Valor,
                    receitaMissao.TotalProduto?.Valor));
        }

        /// <summary>
        /// A readonly struct holding the request converted into domain types. Each optional
        /// primitive maps either to null or to a value object wrapping it.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeReceita Receita;
            public readonly IdentidadeMissao Missao;
            public readonly NumeroControladorConfiguracao NumeroControlador;
            public readonly Dosagem Dosagem;
            public readonly QuantidadeProdutoLegacy TotalProduto;

            public Atributos(
                int receita,
                int ordemServico,
                int operacao,
                int talhao,
                short? numeroControlador,
                float? dosagem,
                float? totalProduto)
            {
                Receita = new IdentidadeReceita(receita);

                Missao = new IdentidadeMissao(
                    new IdentidadeContratoOperacional(
                        new IdentidadeOrdemServico(ordemServico),
                        new IdentidadeOperacao(operacao)),
                    new IdentidadeTalhao(talhao));

                // For example, a NumeroControlador of 3 becomes NumeroControladorConfiguracao(3),
                // while null stays null. Dosagem and TotalProduto follow the same rule with their
                // float values.
                NumeroControlador = numeroControlador != null
                    ? new NumeroControladorConfiguracao(numeroControlador.Value)
                    : null;

                Dosagem = dosagem != null
                    ? new Dosagem(dosagem.Value)
                    : null;

                TotalProduto = totalProduto != null
                    ? new QuantidadeProdutoLegacy(totalProduto.Value)
                    : null;
            }
        }
    }
}
