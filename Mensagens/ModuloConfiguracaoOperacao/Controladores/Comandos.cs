/*
 * Defines four immutable command messages for a controller: register, rename, remove and renumber.
 * Each stores its constructor arguments in get-only properties, and every command except
 * registration names its target by the int Identidade.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores
{
    /// <summary>
    /// Asks to register a Controlador.
    /// </summary>
    public sealed class CadastrarControlador : Command
    {
        /// <summary>
        /// The order here is (nome, numeroControlador, identidadeSecaoProdutoAplicacao), whereas
        /// ControladorCadastrado takes (identidade, secaoProdutoAplicacao, nome, numeroControlador)
        /// and drops the Identidade prefix from the section property name.
        /// </summary>
        public CadastrarControlador(string nome, short numeroControlador, int identidadeSecaoProdutoAplicacao)
        {
            Nome = nome;
            NumeroControlador = numeroControlador;
            IdentidadeSecaoProdutoAplicacao = identidadeSecaoProdutoAplicacao;
        }

        public string Nome { get; }

        /// <summary>
        /// NumeroControlador is a short, so only values from -32768 to 32767 fit. A caller holding
        /// an int must cast, and an unchecked cast of 40000 wraps to -25536.
        /// </summary>
        public short NumeroControlador { get; }

        public int IdentidadeSecaoProdutoAplicacao { get; }
    }

    /// <summary>
    /// Asks to rename a Controlador.
    /// </summary>
    public sealed class AlterarNomeControlador : Command
    {
        public AlterarNomeControlador(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Asks to remove a Controlador.
    /// </summary>
    public sealed class DescadastrarControlador : Command
    {
        public DescadastrarControlador(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Asks to change the number of a controller.
    /// </summary>
    public sealed class AlterarNumeroControlador : Command
    {
        public AlterarNumeroControlador(int identidade, short novoNumeroControlador)
        {
            Identidade = identidade;
            NovoNumeroControlador = novoNumeroControlador;
        }

        public int Identidade { get; }

        public short NovoNumeroControlador { get; }
    }
}
