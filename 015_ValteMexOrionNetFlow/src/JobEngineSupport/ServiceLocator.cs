using System;

namespace ValteMex.Orion.NetFlow.JobEngineSupport
{
    public interface IServiceInitialization
    {
        void Initialize(IServiceProvider serviceProvider);
    }

    public interface IServiceProvider
    {
        /// <summary>
        /// Resolves a registered service, such as IJobSchedulerFactory, by its type.
        /// </summary>
        T GetService<T>();
    }

    /// <summary>
    /// The collector's services (the job scheduler factory), from the provider that the start
    /// initializes it with.
    /// </summary>
    public static class ServiceLocator
    {
        private static IServiceProvider _serviceProvider;

        public static void Initialize(IServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public static T GetService<T>()
        {
            if (_serviceProvider == null)
                throw new InvalidOperationException("The service locator is not initialized.");
            return _serviceProvider.GetService<T>();
        }
    }
}
