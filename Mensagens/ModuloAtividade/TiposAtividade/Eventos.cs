using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos
{
    /// <summary>
    /// Tells that no activity type has the identity given.
    /// </summary>
    public sealed class TipoAtividadeNaoEncontrada : EventMessage
    {
        public TipoAtividadeNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
