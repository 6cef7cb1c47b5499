/*
 * Declares six immutable command messages, each a Command subclass, to register, change and
 * unregister a recipe entry on an operational contract. Every command carries the same three int
 * identities (recipe, service order, operation), and together they pick out the entry. Each
 * command also carries the nullable values that the request sets. The classes share no state and
 * do not call one another. Values go in only through the constructor, since each property has a
 * getter and no setter, so a command cannot change once it is built.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ReceitasContratoOperacional
{
    /// <summary>
    /// Changes the dosage per hectare of a recipe of an operational contract; null clears it.
    /// </summary>
    public sealed class AlterarDosagemHectareReceitaContratoOperacional : Command
    {
        /// <summary>
        /// Stores each argument unchanged with no check, so a zero, negative or mismatched identity
        /// triple is passed on as given.
        /// </summary>
        public AlterarDosagemHectareReceitaContratoOperacional(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, float? novaDosagem)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovaDosagem = novaDosagem;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        /// <summary>
        /// Null and a number are different inputs here. A float keeps only about seven significant
        /// digits, so longer decimal inputs are rounded when the command is built.
        /// </summary>
        public float? NovaDosagem { get; }
    }

    /// <summary>
    /// Changes the controller number of a recipe of an operational contract; null clears it.
    /// </summary>
    public sealed class AlterarNumeroControladorReceitaContratoOperacional : Command
    {
        public AlterarNumeroControladorReceitaContratoOperacional(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, short? novoNumeroControlador)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovoNumeroControlador = novoNumeroControlador;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        /// <summary>
        /// A short limits the controller number to -32768 through 32767. A caller holding an int
        /// must cast it, and an unchecked cast of 40000 wraps to -25536.
        /// </summary>
        public short? NovoNumeroControlador { get; }
    }

    /// <summary>
    /// Changes the whole of a recipe of an operational contract: dosage, product total, controller number, each as its own command.
    /// </summary>
    public sealed class AlterarReceitaContratoOperacional : Command
    {
        /// <summary>
        /// Takes the values in the order dosage, product total, controller number, while the
        /// register command below takes controller number first. Dosage and total are both float?,
        /// so swapped positional arguments still compile; named arguments keep them straight.
        /// </summary>
        public AlterarReceitaContratoOperacional(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, float? novaDosagemHectare, float? novoTotalProduto, short? novoNumeroControlador)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NovaDosagemHectare = novaDosagemHectare;
            NovoTotalProduto = novoTotalProduto;
            NovoNumeroControlador = novoNumeroControlador;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public float? NovaDosagemHectare { get; }

        public float? NovoTotalProduto { get; }

        public short? NovoNumeroControlador { get; }
    }

    /// <summary>
    /// Changes the product total of a recipe of an operational contract; null clears it.
    /// </summary>
    public sealed class AlterarTotalProdutoReceitaContratoOperacional : Command
    {
        public AlterarTotalProdutoReceitaContratoOperacional(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, float? novoTotalProduto)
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

    /// <summary>
    /// Ties a recipe to an operational contract; the values are optional.
    /// </summary>
    public sealed class CadastrarReceitaContratoOperacional : Command
    {
        /// <summary>
        /// The parameter order here is controller number, dosage, total. The change-all command and
        /// the registered event instead take dosage, total, controller number.
        /// </summary>
        public CadastrarReceitaContratoOperacional(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, short? numeroControlador, float? dosagemHectare, float? totalProduto)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            NumeroControlador = numeroControlador;
            DosagemHectare = dosagemHectare;
            TotalProduto = totalProduto;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public short? NumeroControlador { get; }

        public float? DosagemHectare { get; }

        public float? TotalProduto { get; }
    }

    /// <summary>
    /// Unties a recipe from an operational contract.
    /// </summary>
    public sealed class DescadastrarReceitaContratoOperacional : Command
    {
        /// <summary>
        /// Carries only the identity triple, since no values are needed to name the entry to
        /// remove.
        /// </summary>
        public DescadastrarReceitaContratoOperacional(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }
    }
}
