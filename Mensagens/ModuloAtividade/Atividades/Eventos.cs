using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos
{
    /// <summary>
    /// Tells that no activity has the identity given.
    /// </summary>
    public sealed class AtividadeNaoEncontrada : EventMessage
    {
        public AtividadeNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
