/*
 * Events reporting outcomes for recipes tied to missions. All are immutable, with get-only
 * properties filled by the constructor. Each carries the four-integer address: recipe, then
 * service order, operation and field. ReceitaMissaoCadastrada and ReceitaMissaoDescadastrada hold
 * all three nullable values in the order controller number, dosage per hectare, product total.
 * Each change event holds the address plus the one value that changed. No event here carries a
 * whole-recipe change to mirror AlterarReceitaMissao; the three single-value events are the only
 * change events.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao.Eventos
{
    /// <summary>
    /// Tells that the recipe is not tied to the mission.
    /// </summary>
    public sealed class ReceitaMissaoNaoEncontrada : EventMessage
    {
        /// <summary>
        /// The address is held as given, so a consumer can match this event to the command whose
        /// recipe and mission pair had no tie.
        /// </summary>
        public ReceitaMissaoNaoEncontrada(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }
    }

    /// <summary>
    /// Tells that a recipe was tied to a mission, with the values it holds.
    /// </summary>
    public sealed class ReceitaMissaoCadastrada : EventMessage
    {
        /// <summary>
        /// Same parameters in the same order as CadastrarReceitaMissao, so the command's values
        /// carry over one to one. Any of the three values may be null.
        /// </summary>
        public ReceitaMissaoCadastrada(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, short? numeroControlador, float? dosagemHectare, float? totalProduto)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NumeroControlador = numeroControlador;
            DosagemHectare = dosagemHectare;
            TotalProduto = totalProduto;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public short? NumeroControlador { get; }

        public float? DosagemHectare { get; }

        public float? TotalProduto { get; }
    }

    /// <summary>
    /// Tells that a recipe was untied from a mission, with the values it held.
    /// </summary>
    public sealed class ReceitaMissaoDescadastrada : EventMessage
    {
        /// <summary>
        /// Same shape as ReceitaMissaoCadastrada, so a consumer can remove its own copy of the tie
        /// using this event alone.
        /// </summary>
        public ReceitaMissaoDescadastrada(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, short? numeroControlador, float? dosagemHectare, float? totalProduto)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NumeroControlador = numeroControlador;
            DosagemHectare = dosagemHectare;
            TotalProduto = totalProduto;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public short? NumeroControlador { get; }

        public float? DosagemHectare { get; }

        public float? TotalProduto { get; }
    }

    /// <summary>
    /// Tells that the dosage per hectare of a recipe of a mission changed.
    /// </summary>
    public sealed class DosagemHectareReceitaMissaoAlterado : EventMessage
    {
        /// <summary>
        /// Matches AlterarDosagemHectareReceitaMissao parameter for parameter. NovaDosagem null is
        /// carried as a value, not left out.
        /// </summary>
        public DosagemHectareReceitaMissaoAlterado(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, float? novaDosagem)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovaDosagem = novaDosagem;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public float? NovaDosagem { get; }
    }

    /// <summary>
    /// Tells that the controller number of a recipe of a mission changed.
    /// </summary>
    public sealed class NumeroControladorReceitaMissaoAlterado : EventMessage
    {
        /// <summary>
        /// The controller number is a short?, the same range as the command that sets it.
        /// </summary>
        public NumeroControladorReceitaMissaoAlterado(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, short? novoNumeroControlador)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovoNumeroControlador = novoNumeroControlador;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public short? NovoNumeroControlador { get; }
    }

    /// <summary>
    /// Tells that the product total of a recipe of a mission changed.
    /// </summary>
    public sealed class TotalProdutoReceitaMissaoAlterado : EventMessage
    {
        /// <summary>
        /// Matches AlterarTotalProdutoReceitaMissao parameter for parameter. A null total is
        /// carried through unchanged.
        /// </summary>
        public TotalProdutoReceitaMissaoAlterado(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, float? novoTotalProduto)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovoTotalProduto = novoTotalProduto;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public float? NovoTotalProduto { get; }
    }
}
