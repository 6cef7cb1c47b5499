/*
 * Three events about a link between a FrenteTrabalho and a MicroPlanejamento. Each carries the
 * same pair of identities, in the same order as the commands: one for a link registered, one for a
 * link unregistered, and one for a pair that matches no link. Because each event holds only the
 * pair, a listener ties an event to its command by comparing both identities.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento.Eventos
{
    public sealed class FrenteTrabalhoMicroPlanejamentoCadastrado : EventMessage
    {
        public FrenteTrabalhoMicroPlanejamentoCadastrado(int identidadeFrenteTrabalho, int identidadeMicroPlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeMicroPlanejamento { get; }
    }

    /// <summary>
    /// Holds both identities rather than one, because neither identity alone names the missing
    /// link; a FrenteTrabalho can exist while this particular pairing does not.
    /// </summary>
    public sealed class FrenteTrabalhoMicroPlanejamentoNaoEncontrado : EventMessage
    {
        public FrenteTrabalhoMicroPlanejamentoNaoEncontrado(int identidadeFrenteTrabalho, int identidadeMicroPlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeMicroPlanejamento { get; }
    }

    /// <summary>
    /// Mirrors the register event field for field, so a listener can undo what it did on
    /// registration by matching the same two identities.
    /// </summary>
    public sealed class FrenteTrabalhoMicroPlanejamentoDescadastrado : EventMessage
    {
        public FrenteTrabalhoMicroPlanejamentoDescadastrado(int identidadeFrenteTrabalho, int identidadeMicroPlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeMicroPlanejamento { get; }
    }
}
