// Stand-in for the maker's dependency-inversion library; the container itself is
// Microsoft.Extensions.DependencyInjection.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Solribex.Infrastructure.DependencyInversion
{
    public sealed class ContainerRegistration
    {
        public ContainerRegistration(Type implementationType, ServiceLifetime lifetime)
        {
            ImplementationType = implementationType;
            Lifetime = lifetime;
        }

        public Type ImplementationType { get; }

        public ServiceLifetime Lifetime { get; }
    }

    /// <summary>
    /// A fixed list of registrations that is added to a host's service collection.
    /// </summary>
    public abstract class ImmutableContainerBuilder
    {
        private readonly IEnumerable<ContainerRegistration> registrations;
        private readonly bool registerInterfaces;

        /// <param name="registerInterfaces">When true, each type is also registered under every interface it implements.</param>
        protected ImmutableContainerBuilder(IEnumerable<ContainerRegistration> registrations, bool registerInterfaces)
        {
            this.registrations = registrations;
            this.registerInterfaces = registerInterfaces;
        }

        protected static ContainerRegistration CreateSingleton<T>() where T : class
        {
            return new ContainerRegistration(typeof(T), ServiceLifetime.Singleton);
        }

        public IServiceCollection AddTo(IServiceCollection services)
        {
            foreach (var registration in registrations)
            {
                var type = registration.ImplementationType;
                services.Add(new ServiceDescriptor(type, type, registration.Lifetime));
                if (!registerInterfaces)
                    continue;
                foreach (var contract in type.GetInterfaces().Where(i => i != typeof(IDisposable)))
                    services.Add(new ServiceDescriptor(contract, provider => provider.GetRequiredService(type), registration.Lifetime));
            }

            return services;
        }
    }
}

namespace Solribex.Infrastructure.DependencyInversion
{
    /// <summary>Marks a class that wants a new instance at each resolution.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class TransientAttribute : Attribute
    {
    }

    /// <summary>Marks a class that takes a unit of work factory.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InjetarUnidadeOfTrabalhoAttribute : Attribute
    {
    }
}

namespace Solribex.Infrastructure.DependencyInversion.Atributos
{
    public enum Ciclo
    {
        PorSolicitacao,
    }

    /// <summary>Marks a class for injection with the lifetime given.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InjetavelAttribute : Attribute
    {
        public InjetavelAttribute(Ciclo ciclo)
        {
            Ciclo = ciclo;
        }

        public Ciclo Ciclo { get; }
    }
}

namespace Solribex.Infrastructure.DependencyInversion.Injection
{
    /// <summary>Marks a class for injection.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InjectableAttribute : Attribute
    {
    }
}
