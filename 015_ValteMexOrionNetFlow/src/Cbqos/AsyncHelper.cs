/*
 * Runs delegates on thread pool threads without waiting for them. FireAsync splits a possibly
 * multicast delegate into its individual targets, and FireAndForget queues each target as its own
 * work item, with one argument array shared by all of them.
 */
using System;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Netflow.Common;

namespace ValteMex.Orion.NetFlow.Cbqos
{
    internal class AsyncHelper
    {
        /// <summary>
        /// Pairs a delegate with its arguments so that one pool callback can invoke it. The
        /// configured UI culture is applied to the pool thread before each call.
        /// </summary>
        private class Target
        {
            private readonly Delegate TargetDelegate;
            private readonly object[] Args;

            public Target(Delegate d, object[] args)
            {
                TargetDelegate = d;
                Args = args;
            }

            public void ExecuteDelegate(Object o)
            {
                LocaleHelper.UseUICultureFromConfiguration(Thread.CurrentThread);

                TargetDelegate.DynamicInvoke(Args);
            }
        }

        public static void FireAndForget(Delegate d, params object[] args)
        {
            Target t = new Target(d, args);
            System.Threading.ThreadPool.QueueUserWorkItem(t.ExecuteDelegate);
        }

        public static void FireAsync(Delegate del, params object[] args)
        {
            Delegate toVariable = del;

            if (toVariable != null)
            {
                Delegate[] delegates = toVariable.GetInvocationList();
                foreach (Delegate t in delegates)
                {
                    FireAndForget(t, args);
                }
            }
        }
    }
}
