/*
 * Three events about a link between a FrenteTrabalho and a Planejamento. Each carries the same
 * pair of identities, in the same order as the commands: one for a link registered, one for a link
 * unregistered, and one for a pair that matches no link. A listener ties an event to its command
 * by comparing both identities.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento.Eventos
{
    public sealed class FrenteTrabalhoPlanejamentoCadastrado : EventMessage
    {
        public FrenteTrabalhoPlanejamentoCadastrado(int identidadeFrenteTrabalho, int identidadePlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePlanejamento = identidadePlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePlanejamento { get; }
    }

    /// <summary>
    /// Holds both identities because neither alone names the missing link; a FrenteTrabalho and a
    /// Planejamento may each exist without this pairing.
    /// </summary>
    public sealed class FrenteTrabalhoPlanejamentoNaoEncontrado : EventMessage
    {
        public FrenteTrabalhoPlanejamentoNaoEncontrado(int identidadeFrenteTrabalho, int identidadePlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePlanejamento = identidadePlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePlanejamento { get; }
    }

    /// <summary>
    /// Mirrors the register event field for field, so a listener can undo its registration work by
    /// matching the same pair.
    /// </summary>
    public sealed class FrenteTrabalhoPlanejamentoDescadastrado : EventMessage
    {
        public FrenteTrabalhoPlanejamentoDescadastrado(int identidadeFrenteTrabalho, int identidadePlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePlanejamento = identidadePlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePlanejamento { get; }
    }
}
