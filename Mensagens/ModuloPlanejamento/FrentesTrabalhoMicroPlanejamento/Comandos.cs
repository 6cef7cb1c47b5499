/*
 * Two commands that name a link only by the pair of a FrenteTrabalho identity and a
 * MicroPlanejamento identity, both set once in the constructor. The link has no identity of its
 * own, so this pair is the key used both to register it and to unregister it.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento
{
    public sealed class CadastrarFrenteTrabalhoMicroPlanejamento : Command
    {
        public CadastrarFrenteTrabalhoMicroPlanejamento(int identidadeFrenteTrabalho, int identidadeMicroPlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeMicroPlanejamento { get; }
    }

    /// <summary>
    /// Takes the same two identities in the same order as the register command, so the pair that
    /// was registered is the pair that must be passed to unregister it.
    /// </summary>
    public sealed class DescadastrarFrenteTrabalhoMicroPlanejamento : Command
    {
        public DescadastrarFrenteTrabalhoMicroPlanejamento(int identidadeFrenteTrabalho, int identidadeMicroPlanejamento)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadeMicroPlanejamento { get; }
    }
}
