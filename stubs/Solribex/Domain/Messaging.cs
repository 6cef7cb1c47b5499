// Stand-in for the maker's messaging library: message and handler contracts and a Bus that
// resolves each message's handler from the container.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Domain.Application.Messaging
{
    /// <summary>A message that asks for a change and is answered with events.</summary>
    public interface Command
    {
    }

    /// <summary>A message that tells what happened.</summary>
    public interface EventMessage
    {
    }

    /// <summary>A message that asks for data and is answered with a <typeparamref name="TResult"/>.</summary>
    public interface Query<TResult>
    {
    }

    public interface CommandHandler<in TCommand>
    {
        Task<IEnumerable<EventMessage>> Handle(TCommand request, CancellationToken cancellationToken);
    }

    public interface QueryHandler<in TQuery, TResult> where TQuery : Query<TResult>
    {
        Task<TResult> Handle(TQuery request, CancellationToken cancellationToken);
    }

    public interface EventMessageHandler<in TEvent> where TEvent : EventMessage
    {
        Task Handle(TEvent evento, CancellationToken cancellationToken);
    }

    public interface Bus
    {
        Task<IEnumerable<EventMessage>> Send(Command command, CancellationToken cancellationToken);

        Task<TResult> Send<TResult>(Query<TResult> query, CancellationToken cancellationToken);
    }

    public static class EventMessageExtensions
    {
        public static T FirstOfTypeOrDefault<T>(this IEnumerable<EventMessage> eventos) where T : EventMessage
        {
            return eventos.OfType<T>().FirstOrDefault();
        }
    }

    /// <summary>
    /// Resolves the handler of each message from the service provider. The events that a
    /// top-level command returns are handed to every <see cref="EventMessageHandler{TEvent}"/> of
    /// their type once; those of commands sent from inside a handler are left to that handler.
    /// </summary>
    public sealed class ServiceProviderBus : Bus
    {
        private static readonly AsyncLocal<int> Depth = new AsyncLocal<int>();
        private readonly IServiceProvider provider;

        public ServiceProviderBus(IServiceProvider provider)
        {
            this.provider = provider;
        }

        public async Task<IEnumerable<EventMessage>> Send(Command command, CancellationToken cancellationToken)
        {
            var topLevel = Depth.Value == 0;
            Depth.Value++;
            var eventos = (await Invoke<IEnumerable<EventMessage>>(typeof(CommandHandler<>).MakeGenericType(command.GetType()), command, cancellationToken).ConfigureAwait(false)).ToList();
            Depth.Value--;
            if (topLevel)
            {
                foreach (var evento in eventos)
                    await Publish(evento, cancellationToken).ConfigureAwait(false);
            }

            return eventos;
        }

        public Task<TResult> Send<TResult>(Query<TResult> query, CancellationToken cancellationToken)
        {
            return Invoke<TResult>(typeof(QueryHandler<,>).MakeGenericType(query.GetType(), typeof(TResult)), query, cancellationToken);
        }

        private async Task Publish(EventMessage evento, CancellationToken cancellationToken)
        {
            var handlerType = typeof(EventMessageHandler<>).MakeGenericType(evento.GetType());
            var handlers = (IEnumerable<object>)provider.GetService(typeof(IEnumerable<>).MakeGenericType(handlerType));
            foreach (var handler in handlers ?? Enumerable.Empty<object>())
                await (Task)Handle(handlerType, handler, evento, cancellationToken);
        }

        private Task<TResult> Invoke<TResult>(Type handlerType, object message, CancellationToken cancellationToken)
        {
            var handler = provider.GetService(handlerType)
                ?? throw new InvalidOperationException($"No handler is registered for {message.GetType().Name}.");
            return (Task<TResult>)Handle(handlerType, handler, message, cancellationToken);
        }

        private static object Handle(Type handlerType, object handler, object message, CancellationToken cancellationToken)
        {
            return handlerType.GetMethod("Handle").Invoke(handler, BindingFlags.DoNotWrapExceptions, null, new[] { message, cancellationToken }, null);
        }
    }
}
