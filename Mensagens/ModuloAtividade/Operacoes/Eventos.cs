using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos
{
    /// <summary>
    /// Tells that no operation has the identity given.
    /// </summary>
    public sealed class OperacaoNaoEncontrada : EventMessage
    {
        public OperacaoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
