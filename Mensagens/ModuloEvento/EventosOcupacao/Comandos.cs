/*
 * Immutable command messages for occupancy events. Each one sets its get-only properties once in
 * the constructor and checks nothing, so a null name or any int identity passes through as given.
 * Registration comes in two forms, and the second adds a caller-chosen identity to the first.
 * Alteration comes either as one combined command or as separate name and unit commands.
 */
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao
{
    /// <summary>Changes the name and unit of measure of an occupancy event in one request.</summary>
    public sealed class AlterarEventoOcupacao : Command
    {
        /// <summary>
        /// Both new values travel together here, while AlterarNomeEventoOcupacao and
        /// AlterarUnidadeMedidaEventoOcupacao each carry only one.
        /// </summary>
        public AlterarEventoOcupacao(int identidade, string novoNome, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Renames an occupancy event.</summary>
    public sealed class AlterarNomeEventoOcupacao : Command
    {
        public AlterarNomeEventoOcupacao(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Changes the unit of measure of an occupancy event.</summary>
    public sealed class AlterarUnidadeMedidaEventoOcupacao : Command
    {
        public AlterarUnidadeMedidaEventoOcupacao(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Registers an occupancy event with an identity the repository gives.</summary>
    public class CadastrarEventoOcupacao : Command
    {
        /// <summary>
        /// The argument order is name, unit, type identity, but EventoOcupacaoCadastrado takes the
        /// two identities first, so positional calls must be reordered between them.
        /// </summary>
        public CadastrarEventoOcupacao(string nome, UnidadeMedida unidadeMedida, int identidadeTipo)
        {
            Nome = nome;
            UnidadeMedida = unidadeMedida;
            IdentidadeTipo = identidadeTipo;
        }

        public string Nome { get; }

        public UnidadeMedida UnidadeMedida { get; }

        public int IdentidadeTipo { get; }
    }

    /// <summary>Registers an occupancy event with the identity the caller gives.</summary>
    public sealed class CadastrarEventoOcupacaoComIdentidade : CadastrarEventoOcupacao
    {
        /// <summary>
        /// identidade and identidadeTipo are both int, so swapping them compiles without error; the
        /// other three arguments go unchanged to the base constructor.
        /// </summary>
        public CadastrarEventoOcupacaoComIdentidade(int identidade, string nome, UnidadeMedida unidadeMedida, int identidadeTipo)
            : base(nome, unidadeMedida, identidadeTipo)
        {
            Identidade = identidade;
        }

        /// <summary>
        /// Only this subclass has Identidade, so code holding the base type must cast to read it,
        /// and an is test for the base type also matches this one.
        /// </summary>
        public int Identidade { get; }
    }

    /// <summary>Removes an occupancy event.</summary>
    public sealed class DescadastrarEventoOcupacao : Command
    {
        public DescadastrarEventoOcupacao(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
