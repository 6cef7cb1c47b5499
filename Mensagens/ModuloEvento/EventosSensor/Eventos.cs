using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor.Eventos
{
    /// <summary>
    /// Tells that no sensor event has the identity given.
    /// </summary>
    public sealed class EventoSensorNaoEncontrado : EventMessage
    {
        public EventoSensorNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
