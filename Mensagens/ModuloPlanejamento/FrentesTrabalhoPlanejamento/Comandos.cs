/*
 * Two commands that name a link only by the pair of a FrenteTrabalho identity and a Planejamento
 * identity, both set once in the constructor. The link has no identity of its own, so this pair is
 * the key used both to register it and to unregister it.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento
{
    public sealed class CadastrarFrenteTrabalhoPlanejamento : Command
    {
        public CadastrarFrenteTrabalhoPlanejamento(int identidadeFrenteTrabalho, int identidadePlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePlanejamento = identidadePlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePlanejamento { get; }
    }

    /// <summary>
    /// Takes the same two identities in the same order as the register command, so the pair that
    /// was registered is the pair that must be passed to unregister it.
    /// </summary>
    public sealed class DescadastrarFrenteTrabalhoPlanejamento : Command
    {
        public DescadastrarFrenteTrabalhoPlanejamento(int identidadeFrenteTrabalho, int identidadePlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePlanejamento = identidadePlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePlanejamento { get; }
    }
}
