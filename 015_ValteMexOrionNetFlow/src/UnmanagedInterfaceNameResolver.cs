/*
 * Looks up names for queued node interfaces on a background thread. Callers queue NodeInterfaceID
 * objects, and every 30 seconds the thread takes the whole queue under a lock and asks the node
 * query service for each interface's caption. A caption that is found is written into the queued
 * object itself, and ResolveAction reports each attempt and its outcome. Items leave the queue
 * before lookup, so a failed item is not retried unless it is queued again. Stop signals the event
 * the thread waits on and then joins the thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using ValteMex.Logging;
using ValteMex.Netflow.Common;
using System.Linq;

namespace ValteMex.Orion.NetFlow
{
    internal class UnmanagedInterfaceNameResolver
    {
        private static readonly Log Log = new Log();

        /// <summary>
        /// Set while ResolveAll runs, so the timer loop skips a round while a pass is still
        /// running, including one started directly by a caller. It is volatile because the resolver
        /// thread reads it.
        /// </summary>
        private volatile bool resolvingInProgress;
        private readonly INodeQueryService _nodeQueryService;
        private readonly ManualResetEvent _stopEvent;
        private readonly TimeSpan _checkInterval;
        private readonly List<NodeInterfaceID> _interfaceToResolve;
        private Thread _resolverThread;
        private readonly object _lock = new object();

        /// <summary>
        /// Raised once for each processed interface, with true only when a non-null caption was
        /// found. It runs on the thread that called ResolveAll.
        /// </summary>
        public event Action<bool, NodeInterfaceID> ResolveAction;


        public UnmanagedInterfaceNameResolver(INodeQueryService nodeQueryService)
        {
            _nodeQueryService = nodeQueryService;

            _stopEvent = new ManualResetEvent(false);
            _checkInterval = TimeSpan.FromSeconds(30);

            _interfaceToResolve = new List<NodeInterfaceID>();
            _resolverThread = null;
        }

        /// <summary>
        /// Null is rejected. Duplicates are kept, and each copy is resolved.
        /// </summary>
        public void AddInterfaceToResolve(NodeInterfaceID nodeInterfaceId)
        {
            if (nodeInterfaceId == null)
            {
                throw new ArgumentNullException("nodeInterfaceId");
            }

            lock (_lock)
            {
                _interfaceToResolve.Add(nodeInterfaceId);
            }
        }

        public void Start()
        {
            if (_resolverThread == null)
            {
                _resolverThread = new Thread(Run);
                _resolverThread.Name = "UnmanagedInterfaceNameResolver";
                _resolverThread.IsBackground = true;
                LocaleHelper.UseUICultureFromConfiguration(_resolverThread);
                _resolverThread.Start();
            }
        }

        /// <summary>
        /// Join waits for any resolve pass in progress to finish, because the thread checks the
        /// event only between passes.
        /// </summary>
        public void Stop()
        {
            if (_resolverThread != null)
            {
                _stopEvent.Set();
                _resolverThread.Join();
                _resolverThread = null;
            }
        }

        /// <summary>
        /// Copying and clearing the list inside the lock lets AddInterfaceToResolve keep queueing
        /// while lookups run outside the lock; items added meanwhile wait for the next pass. An
        /// empty queue causes no lookups.
        /// </summary>
        public void ResolveAll()
        {
            resolvingInProgress = true;
            try
            {
                NodeInterfaceID[] copy = null;

                lock (_lock)
                {
                    if (_interfaceToResolve.Count > 0)
                    {
                        copy = _interfaceToResolve.ToArray();
                        _interfaceToResolve.Clear();
                    }
                }

                if (copy != null)
                {
                    foreach (NodeInterfaceID nodeInterfaceId in copy)
                    {
                        ResolveInterfaceName(nodeInterfaceId);
                    }
                }
            }
            finally
            {
                 resolvingInProgress = false;
            }
        }

        /// <summary>
        /// An exception from the query service is logged and counted as not resolved, so one bad
        /// interface does not stop the pass. When the caption is null, the interface name is left
        /// unchanged.
        /// </summary>
        private bool ResolveInterfaceName(NodeInterfaceID nodeInterfaceId)
        {
            var resolved = false;

            try
            {
                var iName = _nodeQueryService.GetInterfaceCaption(nodeInterfaceId.NodeId, nodeInterfaceId.InterfaceIndex);

                if (iName != null)
                {
                    nodeInterfaceId.InterfaceName = iName;
                    resolved = true;
                }
            }
            catch (Exception e)
            {
                Log.ErrorFormat("Error during interface name resolving, node {0}, ifIdx {1}. {2}", nodeInterfaceId.NodeId, nodeInterfaceId.InterfaceIndex, e);
            }
            
            if(ResolveAction != null)
                ResolveAction(resolved, nodeInterfaceId);

            return resolved;
        }

        /// <summary>
        /// The loop waits before each pass, so the first pass comes 30 seconds after Start. For
        /// example, an interface queued just after Start is looked up after about 30 seconds.
        /// </summary>
        private void Run()
        {
            while (true)
            {
                bool signalled = _stopEvent.WaitOne(_checkInterval, false);
                if (signalled)
                {
                    return;
                }

                if (resolvingInProgress == false)
                {
                    ResolveAll();
                }
            }
        }
    }
}
