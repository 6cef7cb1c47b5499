/*
 * Commands that tie recipes to missions, change their values and untie them. Each is an immutable
 * message whose get-only properties are set once in the constructor. Every type takes the recipe
 * identity first, then the mission's service order, operation and field, so four integers address
 * one recipe on one mission. The values are nullable: float? dosage per hectare and product total,
 * and a short? controller number. Nothing here checks ranges, so zero or negative values pass
 * through.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao
{
    /// <summary>
    /// Changes the dosage per hectare of a recipe of a mission; null clears it.
    /// </summary>
    public sealed class AlterarDosagemHectareReceitaMissao : Command
    {
        /// <summary>
        /// NovaDosagem is a float, so a decimal such as 0.1 is stored as the nearest
        /// single-precision number, not exactly.
        /// </summary>
        public AlterarDosagemHectareReceitaMissao(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, float? novaDosagem)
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
    /// Changes the controller number of a recipe of a mission; null clears it.
    /// </summary>
    public sealed class AlterarNumeroControladorReceitaMissao : Command
    {
        /// <summary>
        /// A short holds only -32768 to 32767. A caller converting from int must check first, since
        /// a value such as 40000 cannot be carried.
        /// </summary>
        public AlterarNumeroControladorReceitaMissao(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, short? novoNumeroControlador)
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
    /// Changes the whole of a recipe of a mission: dosage, product total, controller number, each as its own command.
    /// </summary>
    public sealed class AlterarReceitaMissao : Command
    {
        /// <summary>
        /// The last three parameters come in a different order from CadastrarReceitaMissao: dosage,
        /// total, controller here, against controller, dosage, total there. Dosage and total are
        /// both float?, so swapping them still compiles. Controller 3, dosage 1.5 and total 40
        /// become (…, 3, 1.5f, 40f) for CadastrarReceitaMissao but (…, 1.5f, 40f, 3) here.
        /// </summary>
        public AlterarReceitaMissao(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, float? novaDosagemHectare, float? novoTotalProduto, short? novoNumeroControlador)
        {
            IdentidadeReceita = identidadeReceita;
            IdentidadeOrdemServico = identidadeOrdemServico;
            IdentidadeOperacao = identidadeOperacao;
            IdentidadeTalhao = identidadeTalhao;
            NovaDosagemHectare = novaDosagemHectare;
            NovoTotalProduto = novoTotalProduto;
            NovoNumeroControlador = novoNumeroControlador;
        }

        public int IdentidadeReceita { get; }

        public int IdentidadeOrdemServico { get; }

        public int IdentidadeOperacao { get; }

        public int IdentidadeTalhao { get; }

        public float? NovaDosagemHectare { get; }

        public float? NovoTotalProduto { get; }

        public short? NovoNumeroControlador { get; }
    }

    /// <summary>
    /// Changes the product total of a recipe of a mission; null clears it.
    /// </summary>
    public sealed class AlterarTotalProdutoReceitaMissao : Command
    {
        /// <summary>
        /// Only the total is carried. Nothing in this type ties it to the dosage per hectare, which
        /// changes through its own command.
        /// </summary>
        public AlterarTotalProdutoReceitaMissao(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, float? novoTotalProduto)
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

    /// <summary>
    /// Ties a recipe to a mission; the values are optional.
    /// </summary>
    public sealed class CadastrarReceitaMissao : Command
    {
        /// <summary>
        /// The seven parameters match ReceitaMissaoCadastrada in type and order. For example, (r,
        /// os, op, t, 3, 1.5f, 40f) gives controller 3, dosage 1.5 and total 40 in both.
        /// </summary>
        public CadastrarReceitaMissao(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao, short? numeroControlador, float? dosagemHectare, float? totalProduto)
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
    /// Unties a recipe from a mission.
    /// </summary>
    public sealed class DescadastrarReceitaMissao : Command
    {
        /// <summary>
        /// Carries only the four-integer address; none of the recipe's values are needed to untie
        /// it.
        /// </summary>
        public DescadastrarReceitaMissao(int identidadeReceita, int identidadeOrdemServico, int identidadeOperacao, int identidadeTalhao)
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
}
