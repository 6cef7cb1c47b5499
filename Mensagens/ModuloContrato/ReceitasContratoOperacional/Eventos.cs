/*
 * Declares seven immutable event messages, each an EventMessage subclass, that report what
 * happened to a recipe entry on an operational contract: not found, registered, unregistered, or
 * one of its three values changed. Each event carries the same three int identities as the
 * commands, in the same order, so an event can be matched to the entry it reports on. The
 * registered and unregistered events carry all three nullable values, and each single-value change
 * event carries only the new value. Properties are set only in the constructor.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional.Eventos
{
    /// <summary>
    /// Tells that the recipe is not tied to the operational contract.
    /// </summary>
    public sealed class ReceitaContratoOperacionalNaoEncontrada : EventMessage
    {
        /// <summary>
        /// Holds only the identity triple as received, which lets a listener match the event to the
        /// request that named that triple.
        /// </summary>
        public ReceitaContratoOperacionalNaoEncontrada(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }
    }

    /// <summary>
    /// Tells that a recipe was tied to an operational contract, with the values it holds.
    /// </summary>
    public sealed class ReceitaContratoOperacionalCadastrada : EventMessage
    {
        /// <summary>
        /// Takes dosage, product total and controller number in that order. This matches the
        /// change-all command but not the register command, which puts controller number first.
        /// </summary>
        public ReceitaContratoOperacionalCadastrada(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, float? dosagemHectare, float? totalProduto, short? numeroControlador)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            DosagemHectare = dosagemHectare;
            TotalProduto = totalProduto;
            NumeroControlador = numeroControlador;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        /// <summary>
        /// A float? keeps about seven significant digits, the same precision as the command that
        /// supplied it.
        /// </summary>
        public float? DosagemHectare { get; }

        public float? TotalProduto { get; }

        public short? NumeroControlador { get; }
    }

    /// <summary>
    /// Tells that a recipe was untied from an operational contract, with the values it held.
    /// </summary>
    public sealed class ReceitaContratoOperacionalDescadastrada : EventMessage
    {
        /// <summary>
        /// Same shape and parameter order as the registered event. A null value here stands for no
        /// value, not for zero.
        /// </summary>
        public ReceitaContratoOperacionalDescadastrada(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, float? dosagemHectare, float? totalProduto, short? numeroControlador)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            DosagemHectare = dosagemHectare;
            TotalProduto = totalProduto;
            NumeroControlador = numeroControlador;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public float? DosagemHectare { get; }

        public float? TotalProduto { get; }

        public short? NumeroControlador { get; }
    }

    /// <summary>
    /// Tells that the dosage per hectare of a recipe of an operational contract changed.
    /// </summary>
    public sealed class DosagemHectareReceitaContratoOperacionalAlterado : EventMessage
    {
        /// <summary>
        /// The new dosage may be null. The event holds no earlier dosage, so a listener cannot
        /// learn the old value from this event alone.
        /// </summary>
        public DosagemHectareReceitaContratoOperacionalAlterado(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, float? novaDosagem)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovaDosagem = novaDosagem;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public float? NovaDosagem { get; }
    }

    /// <summary>
    /// Tells that the controller number of a recipe of an operational contract changed.
    /// </summary>
    public sealed class NumeroControladorReceitaContratoOperacionalAlterado : EventMessage
    {
        /// <summary>
        /// The controller number keeps the short range of -32768 through 32767 used by the
        /// commands, and null stays distinct from zero.
        /// </summary>
        public NumeroControladorReceitaContratoOperacionalAlterado(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, short? novoNumeroControlador)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovoNumeroControlador = novoNumeroControlador;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public short? NovoNumeroControlador { get; }
    }

    /// <summary>
    /// Tells that the product total of a recipe of an operational contract changed.
    /// </summary>
    public sealed class TotalProdutoReceitaContratoOperacionalAlterado : EventMessage
    {
        /// <summary>
        /// Like the other change events, this one carries only the new product total and not the
        /// old one, so a consumer that needs the earlier value must keep it itself.
        /// </summary>
        public TotalProdutoReceitaContratoOperacionalAlterado(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, float? novoTotalProduto)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovoTotalProduto = novoTotalProduto;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public float? NovoTotalProduto { get; }
    }
}
