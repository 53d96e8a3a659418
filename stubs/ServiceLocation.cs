// Stand-in for the CMS host: marks services for the host to register and resolves them from the
// host's service provider, which the host sets once at its start.
using System;
using Microsoft.Extensions.DependencyInjection;

namespace EPiServer.ServiceLocation
{
    /// <summary>
    /// The values are those of ServiceLifetime, so the host can register a service with it.
    /// </summary>
    public enum ServiceInstanceScope
    {
        Transient = ServiceLifetime.Transient
    }

    /// <summary>
    /// Only marks a class; the host registers it under ServiceType with its Lifecycle.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceConfigurationAttribute : Attribute
    {
        public ServiceConfigurationAttribute(Type serviceType)
        {
            ServiceType = serviceType;
        }

        public Type ServiceType { get; }

        public ServiceInstanceScope Lifecycle { get; set; } = ServiceInstanceScope.Transient;
    }

    public static class ServiceLocator
    {
        public static IServiceProvider Current { get; set; }
    }

    /// <summary>
    /// A struct, so an unassigned field still resolves its service.
    /// </summary>
    public struct Injected<T>
    {
        public T Service
        {
            get { return ServiceLocator.Current.GetRequiredService<T>(); }
        }
    }
}
