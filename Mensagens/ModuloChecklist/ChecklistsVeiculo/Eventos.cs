using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo.Eventos
{
    public sealed class ChecklistVeiculoNaoEncontrado : EventMessage
    {
        public ChecklistVeiculoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
