// Stand-in for the maker's domain-model extensions: queries over a sequence of domain events.
using System.Collections.Generic;
using System.Linq;
using Solribex.Dominio.Modelo;

namespace Solribex.Domain.Model.Extensions
{
    public static class DomainEventExtensions
    {
        /// <summary>Whether any of the events is of type <typeparamref name="T"/>.</summary>
        public static bool ContainsAnyOfType<T>(this IEnumerable<DomainEvent> eventos) where T : DomainEvent
        {
            return eventos.OfType<T>().Any();
        }
    }
}
