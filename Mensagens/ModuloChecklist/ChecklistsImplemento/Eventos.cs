using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento.Eventos
{
    public sealed class ChecklistImplementoNaoEncontrado : EventMessage
    {
        public ChecklistImplementoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
