using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Eventos
{
    /// <summary>
    /// Tells that no recipe has the identity given.
    /// </summary>
    public sealed class ReceitaNaoEncontrada : EventMessage
    {
        public ReceitaNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
