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
}
