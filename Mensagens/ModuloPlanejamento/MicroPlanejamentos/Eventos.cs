using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos
{
    /// <summary>
    /// Tells that no micro-planning has the identity given.
    /// </summary>
    public sealed class MicroPlanejamentoNaoEncontrado : EventMessage
    {
        public MicroPlanejamentoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
