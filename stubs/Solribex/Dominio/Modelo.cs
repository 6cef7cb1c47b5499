// Stand-in for the maker's domain library: domain events and the entity name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Solribex.Dominio.Modelo
{
    public abstract class DomainEvent
    {
    }

    /// <summary>Tells that a change asked of an aggregate left it as it was.</summary>
    public sealed class NenhumaAlteracaoFoiRealizada : DomainEvent
    {
    }

    /// <summary>The domain events a change of an aggregate gives: none when it was applied.</summary>
    public sealed class DomainEventCollection : IEnumerable<DomainEvent>
    {
        private readonly DomainEvent[] eventos;

        public DomainEventCollection(params DomainEvent[] eventos)
        {
            this.eventos = eventos;
        }

        public static DomainEventCollection Vazia => new DomainEventCollection();

        public static DomainEventCollection NenhumaAlteracao => new DomainEventCollection(new NenhumaAlteracaoFoiRealizada());

        public bool ContainsAnyOfType<T>() where T : DomainEvent
        {
            return eventos.OfType<T>().Any();
        }

        public IEnumerator<DomainEvent> GetEnumerator()
        {
            return ((IEnumerable<DomainEvent>)eventos).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>The name of an entity, compared as written.</summary>
    public sealed record NomeEntidade(string Valor);
}
