/*
 * Registers a new recipe on an operational contract. The request's raw values are first turned
 * into identities and value objects. Two existence checks then run in order, recipe first and
 * operational contract second, and the first failure is returned as an event. When both pass, a
 * new aggregate is created with its controller number, dosage and product total set, and it is
 * added together with its synchronization commands in one unit of work. The reply reports the
 * values read back from the aggregate.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ReceitasContratoOperacional
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

    using Solribex.Domain.Application.Messaging;
    using Solribex.Domain.Application;
    using Solribex.Dominio.Aplicacao;

    using ReceitaContratoOperacionalMensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional;
    using ProdutoEventosMensagens = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos;
    using ContratoOperacionalEventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais.Eventos;

    internal sealed class CasoUsoCadastrarReceitaContratoOperacional : CommandHandler<ReceitaContratoOperacionalMensagens.CadastrarReceitaContratoOperacional>
    {
        private readonly RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional;

        private readonly RepositorioLeituraReceita repositorioReceita;
        private readonly RepositorioLeituraContratoOperacional repositorioContratoOperacional;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarReceitaContratoOperacional
        (
            RepositorioReceitaContratoOperacional repositorioReceitaContratoOperacional,
            RepositorioLeituraReceita repositorioReceita,
            RepositorioLeituraContratoOperacional repositorioContratoOperacional,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoReceitaContratoOperacional comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
        )
        {
            this.repositorioReceitaContratoOperacional = repositorioReceitaContratoOperacional;
            this.repositorioContratoOperacional = repositorioContratoOperacional;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.repositorioReceita = repositorioReceita;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReceitaContratoOperacionalMensagens.CadastrarReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            // Building Atributos first means the identities and optional value objects are created
            // once. They are then shared by the validation, the key and the aggregate setup.
            var atributos = new Atributos
            (
                request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao,
                request.NumeroControlador, request.DosagemHectare, request.TotalProduto
            );

            // PreValidacao signals success with null, so a non-null result is the failure event
            // and is returned as is.
            var erros = await PreValidacao(atributos, request, cancellationToken).NoSync();
            if(!Equals(erros, null)) return erros;

            // The key pairs the recipe with the operational contract, the same pair the existence
            // checks just looked up.
            var identidade = new IdentidadeReceitaContratoOperacional(atributos.Receita, atributos.ContratoOperacional);

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns only the first failure: when the recipe does not exist, the operational contract
        /// is never queried. A null result means both exist.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, ReceitaContratoOperacionalMensagens.CadastrarReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            var receitaFoiEncontrada = await repositorioReceita.Existe(atributos.Receita, cancellationToken).NoSync();
            if (!receitaFoiEncontrada)
            {
                // The event takes the numeric value from the recipe identity rather than from the
                // request field.
                return Resultado.Evento
                (
                    new ProdutoEventosMensagens.ReceitaNaoEncontrada
                    (
                        atributos.Receita.Valor
                    )
                );
            }

            var contratoOperacionalFoiEncontrado = await repositorioContratoOperacional.Existe(atributos.ContratoOperacional, cancellationToken).NoSync();
            if(!contratoOperacionalFoiEncontrado)
            {
                return Resultado.Evento
                (
                    new ContratoOperacionalEventos.ContratoOperacionalNaoEncontrado
                    (
                        request.IdentidadeOrdemServico, request.IdentidadeOperacao
                    )
                );
            }

            return null;
        }

        /// <summary>
        /// Overload that takes the prepared identity and attributes. It is reached only after
        /// PreValidacao has returned null.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeReceitaContratoOperacional identidade, Atributos atributos, ReceitaContratoOperacionalMensagens.CadastrarReceitaContratoOperacional request, CancellationToken cancellationToken)
        {
            var receitaContratoOperacional = new ReceitaContratoOperacional(identidade);

            // Attributes that were absent in the request are null, and are passed to these setters
            // as null.
            receitaContratoOperacional.AlterarNumeroControlador(atributos.NumeroControlador);
            receitaContratoOperacional.AlterarDosagem(atributos.Dosagem);
            receitaContratoOperacional.AlterarTotalProduto(atributos.TotalProduto);

            // Synchronization is prepared from the request before the unit of work and saved
            // inside it, so the new aggregate and its commands share one context and one commit.
            // Commit is only reached if both saves complete without throwing.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioReceitaContratoOperacional.Adicionar(receitaContratoOperacional, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // Dosage, total and controller number are read back from the aggregate with
            // null-conditional access, so any that are null appear as null in the event.
            return Resultado.Evento
            (
                new ReceitaContratoOperacionalMensagens.Eventos.ReceitaContratoOperacionalCadastrada
                (
                    request.IdentidadeReceita, request.IdentidadeOrdemServico, request.IdentidadeOperacao,
                    receitaContratoOperacional.Dosagem?.Valor, receitaContratoOperacional.TotalProduto?.Valor, receitaContratoOperacional.NumeroControlador?.Valor
                )
            );
        }

        /// <summary>
        /// Value holder that converts the request's raw numbers into domain types. The three
        /// integers become identities, and each nullable number becomes its value object only when
        /// it has a value, otherwise null. For example, dosagem 2.5 becomes a Dosagem holding 2.5,
        /// while a null totalProduto leaves TotalProduto null.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeReceita Receita;
            /// <summary>
            /// Composite of service order and operation, built once and used both for the existence
            /// check and for the aggregate key.
            /// </summary>
            public readonly IdentidadeContratoOperacional ContratoOperacional;

            public readonly NumeroControladorConfiguracao NumeroControlador;
            public readonly Dosagem Dosagem;

            public readonly QuantidadeProduto TotalProduto;

            public Atributos(int receita, int ordemServico, int operacao, short? numeroControlador, float? dosagem, float? totalProduto)
            {
                Receita = new IdentidadeReceita(receita);
                ContratoOperacional = new IdentidadeContratoOperacional(new IdentidadeOrdemServico(ordemServico), new IdentidadeOperacao(operacao));

                NumeroControlador = numeroControlador.HasValue ? new NumeroControladorConfiguracao(numeroControlador.Value) : (NumeroControladorConfiguracao)null;
                Dosagem = dosagem.HasValue ? new Dosagem(dosagem.Value) : (Dosagem)null;

                TotalProduto = totalProduto.HasValue ? new QuantidadeProduto(totalProduto.Value) : (QuantidadeProduto)null;
            }
        }
    }
}
