using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.Eventos
{
    public sealed class NumeroDeTelefoneInvalido : EventMessage
    {
        public NumeroDeTelefoneInvalido(string telefone)
        {
            Telefone = telefone;
        }

        public string Telefone { get; }
    }
}
