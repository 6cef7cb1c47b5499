/*
 * Defines four immutable command messages for a controller section. They register a section with
 * its name, offsets, width and controller identity; rename it; remove it; and change its width and
 * offsets together. Each stores its constructor arguments unchecked in get-only properties, so
 * negative, zero or NaN floats pass through unchanged.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador
{
    /// <summary>
    /// Asks to register a SecaoControlador.
    /// </summary>
    public sealed class CadastrarSecaoControlador : Command
    {
        /// <summary>
        /// Floats go in as (deslocamentoX, deslocamentoY, largura), but
        /// AlterarConfiguracaoSecaoControlador puts the width first. Since all three are float,
        /// swapped positional arguments still compile.
        /// </summary>
        public CadastrarSecaoControlador(string nome, float deslocamentoX, float deslocamentoY, float largura, int identidadeControlador)
        {
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
            IdentidadeControlador = identidadeControlador;
        }

        public string Nome { get; }

        public float DeslocamentoX { get; }

        public float DeslocamentoY { get; }

        public float Largura { get; }

        public int IdentidadeControlador { get; }
    }

    /// <summary>
    /// Asks to rename a SecaoControlador.
    /// </summary>
    public sealed class AlterarNomeSecaoControlador : Command
    {
        public AlterarNomeSecaoControlador(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to remove a SecaoControlador.
    /// </summary>
    public sealed class DescadastrarSecaoControlador : Command
    {
        public DescadastrarSecaoControlador(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Asks to change the width and offsets of a SecaoControlador.
    /// </summary>
    public sealed class AlterarConfiguracaoSecaoControlador : Command
    {
        /// <summary>
        /// The order is (identidade, novaLargura, novoDeslocamentoX, novoDeslocamentoY). For
        /// example, new AlterarConfiguracaoSecaoControlador(7, 2.5f, 0.1f, 0f) sets width 2.5, X
        /// 0.1 and Y 0. All three values are carried even when only one changes.
        /// </summary>
        public AlterarConfiguracaoSecaoControlador(int identidade, float novaLargura, float novoDeslocamentoX, float novoDeslocamentoY)
        {
            Identidade = identidade;
            NovaLargura = novaLargura;
            NovoDeslocamentoX = novoDeslocamentoX;
            NovoDeslocamentoY = novoDeslocamentoY;
        }

        public int Identidade { get; }

        public float NovaLargura { get; }

        public float NovoDeslocamentoX { get; }

        public float NovoDeslocamentoY { get; }
    }
}
