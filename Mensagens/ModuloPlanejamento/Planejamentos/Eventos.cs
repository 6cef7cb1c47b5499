using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos
{
    /// <summary>
    /// Tells that no planning has the identity given.
    /// </summary>
    public sealed class PlanejamentoNaoEncontrado : EventMessage
    {
        public PlanejamentoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
