using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos
{
    /// <summary>
    /// Tells that no service order has the identity given.
    /// </summary>
    public sealed class OrdemServicoNaoEncontrada : EventMessage
    {
        public OrdemServicoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
