/*
 * Carries the requests that create, change and remove maintenance events, each as an immutable
 * Command whose constructor copies its arguments into get-only properties and checks none of them.
 * The combined change command bundles what the three single-field change commands carry
 * separately. The identity-carrying registration command derives from the plain one, so code that
 * matches on the base type also receives it.
 */
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosManutencao
{
    /// <summary>Changes the name, default value and unit of measure of a maintenance event in one request.</summary>
    public sealed class AlterarEventoManutencao : Command
    {
        /// <summary>
        /// No argument is validated here, so a null or empty name and a null default value reach
        /// the handler unchanged.
        /// </summary>
        public AlterarEventoManutencao(int identidade, string novoNome, float? valorPadrao, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            ValorPadrao = valorPadrao;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        /// <summary>
        /// Null means no default value; unlike the other changed fields, this property has no Novo
        /// prefix.
        /// </summary>
        public float? ValorPadrao { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Renames a maintenance event.</summary>
    public sealed class AlterarNomeEventoManutencao : Command
    {
        public AlterarNomeEventoManutencao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Changes the default value of a maintenance event; null clears it.</summary>
    public sealed class AlterarValorPadraoEventoManutencao : Command
    {
        /// <summary>
        /// A null novoValorPadrao is a real request to clear the value, not a missing argument.
        /// </summary>
        public AlterarValorPadraoEventoManutencao(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>Changes the unit of measure of a maintenance event.</summary>
    public sealed class AlterarUnidadeMedidaEventoManutencao : Command
    {
        public AlterarUnidadeMedidaEventoManutencao(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Registers a maintenance event with an identity the repository gives.</summary>
    public class CadastrarEventoManutencao : Command
    {
        /// <summary>
        /// Left unsealed so the identity-carrying command can extend it; a handler switching on
        /// types must test the subclass first, or this case will catch it too.
        /// </summary>
        public CadastrarEventoManutencao(string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
        {
            Nome = nome;
            UnidadeMedida = unidadeMedida;
            ValorPadrao = valorPadrao;
            IdentidadeTipo = identidadeTipo;
        }

        public string Nome { get; }

        public UnidadeMedida UnidadeMedida { get; }

        public float? ValorPadrao { get; }

        public int IdentidadeTipo { get; }
    }

    /// <summary>Registers a maintenance event with the identity the caller gives.</summary>
    public sealed class CadastrarEventoManutencaoComIdentidade : CadastrarEventoManutencao
    {
        /// <summary>
        /// The shared fields go to the base constructor, so only the caller's identity is stored
        /// here.
        /// </summary>
        public CadastrarEventoManutencaoComIdentidade(int identidade, string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
            : base(nome, unidadeMedida, valorPadrao, identidadeTipo)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes a maintenance event.</summary>
    public sealed class DescadastrarEventoManutencao : Command
    {
        /// <summary>
        /// Carries only the identity; nothing else is needed to name the event to remove.
        /// </summary>
        public DescadastrarEventoManutencao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
