/*
 * Three events about a link between a FrenteTrabalho and an OrdemServico. Each carries the same
 * pair of identities, in the same order as the commands: one for a link registered, one for a link
 * unregistered, and one for a pair that matches no link. A listener ties an event to its command
 * by comparing both identities.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico.Eventos
{
    public sealed class FrenteTrabalhoOrdemServicoCadastrado : EventMessage
    {
        public FrenteTrabalhoOrdemServicoCadastrado(int identidadeFrenteTrabalho, int identidadeOrdemServico)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeOrdemServico = identidadeOrdemServico;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeOrdemServico { get; }
    }

    /// <summary>
    /// Holds both identities because neither alone names the missing link; a FrenteTrabalho and an
    /// OrdemServico may each exist without this pairing.
    /// </summary>
    public sealed class FrenteTrabalhoOrdemServicoNaoEncontrado : EventMessage
    {
        public FrenteTrabalhoOrdemServicoNaoEncontrado(int identidadeFrenteTrabalho, int identidadeOrdemServico)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeOrdemServico = identidadeOrdemServico;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeOrdemServico { get; }
    }

    /// <summary>
    /// Mirrors the register event field for field, so a listener can undo its registration work by
    /// matching the same pair.
    /// </summary>
    public sealed class FrenteTrabalhoOrdemServicoDescadastrado : EventMessage
    {
        public FrenteTrabalhoOrdemServicoDescadastrado(int identidadeFrenteTrabalho, int identidadeOrdemServico)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeOrdemServico = identidadeOrdemServico;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeOrdemServico { get; }
    }
}
