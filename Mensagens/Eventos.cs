using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.Eventos
{
    /// <summary>
    /// A phone number could not be read; it carries the text as given.
    /// </summary>
    public sealed class NumeroDeTelefoneInvalido : EventMessage
    {
        public NumeroDeTelefoneInvalido(string telefone)
        {
            Telefone = telefone;
        }

        public string Telefone { get; }
    }
}
