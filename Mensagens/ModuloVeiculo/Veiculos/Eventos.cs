using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos
{
    public sealed class VeiculoNaoEncontrado : EventMessage
    {
        public VeiculoNaoEncontrado(int identidadeEntidade)
        {
            IdentidadeEntidade = identidadeEntidade;
        }

        public int IdentidadeEntidade { get; }
    }
}
