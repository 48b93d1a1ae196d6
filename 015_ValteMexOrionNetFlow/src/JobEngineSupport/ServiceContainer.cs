/*
 * Keeps one service per type key under a lock so threads may register and look up together; the
 * key is the call's generic argument, not the object's runtime type.
 */
using System;
using System.Collections.Generic;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    /// <summary>
    /// Services registered by their type; asking for one that is not registered throws.
    /// </summary>
    public class ServiceContainer : IServiceProvider
    {
        private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

        public void AddService<T>(T service)
        {
            lock (_services)
            {
                // Indexer assignment: registering the same type again replaces the earlier service
                // instead of throwing.
                _services[typeof(T)] = service;
            }
        }

        public T GetService<T>()
        {
            lock (_services)
            {
                object service;
                if (!_services.TryGetValue(typeof(T), out service))
                    throw new InvalidOperationException("No service registered for " + typeof(T).Name + ".");
                return (T)service;
            }
        }
    }
}
