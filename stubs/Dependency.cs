// Stand-in for the maker's container builders: each builder holds a fixed list of registrations, and the host
// applies several builders to one Microsoft.Extensions.DependencyInjection service collection.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;

namespace Solribex.Infraestrutura.Dependency
{
    public sealed class ContainerRegistration
    {
        public ContainerRegistration(ServiceDescriptor descriptor) => Descriptor = descriptor;

        public ServiceDescriptor Descriptor { get; }
    }

    public abstract class ImmutableContainerBuilder
    {
        protected ImmutableContainerBuilder(IEnumerable<ContainerRegistration> registrations) => Registrations = registrations.ToArray();

        public IReadOnlyList<ContainerRegistration> Registrations { get; }

        /// <summary>One instance of T for the container's whole life.</summary>
        protected static ContainerRegistration CreateSingleton<T>() where T : class =>
            new ContainerRegistration(ServiceDescriptor.Singleton<T, T>());

        public void ApplyTo(IServiceCollection services)
        {
            foreach (var registration in Registrations) services.Add(registration.Descriptor);
        }
    }
}
