/*
 * Connects the Changed event of a COM source to .NET delegates. Each add_Changed registers a new
 * __Report_SinkHelper with a connection point, which is looked up lazily through the container
 * given to the constructor, and keeps the helper in a list. The COM source calls Changed on the
 * helper, which forwards the call to the stored delegate. remove_Changed detaches the matching
 * helper and releases the connection point after the last one, and both accessors lock on the
 * provider.
 */
#pragma warning disable 1591

namespace OrionNPMWeb
{
    [global::System.Runtime.InteropServices.TypeLibType(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterface(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class __Report_SinkHelper : __Report
    {
        public void Changed()
        {
            // With no delegate stored, a raised event does nothing.
            if (this.m_ChangedDelegate != null)
            {
                this.m_ChangedDelegate();
                return;
            }
        }

        internal __Report_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ChangedDelegate = null;
        }

        public __Report_ChangedEventHandler m_ChangedDelegate;

        /// <summary>
        /// Cookie returned by Advise; remove_Changed passes it to Unadvise to detach this helper.
        /// </summary>
        public int m_dwCookie;
    }

    internal sealed partial class __Report_EventProvider : __Report_Event, global::System.IDisposable
    {
        private void Init()
        {
            global::System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            global::System.Guid interfaceId = new global::System.Guid(new byte[]
            {
                119, 179, 74, 245, 149, 24, 127, 65, 155, 82, 
                6, 190, 110, 61, 118, 116
            });
            // Init runs only while m_ConnectionPoint is null, so this lookup happens on the first
            // add and again after the last handler has been removed.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref interfaceId, out connectionPoint);
            this.m_ConnectionPoint = connectionPoint;
            this.m_aEventSinkHelpers = new global::System.Collections.ArrayList();
        }

        public __Report_EventProvider(object obj)
        {
            // The cast throws if obj is not a connection point container; nothing else is looked
            // up until a handler is added.
            this.m_ConnectionPointContainer = (global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)obj;
        }

        public void add_Changed(__Report_ChangedEventHandler handler)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                __Report_SinkHelper sinkHelper = new __Report_SinkHelper();
                int dwCookie = 0;
                // The cookie is stored on the helper so this same registration can be undone
                // later.
                this.m_ConnectionPoint.Advise(sinkHelper, out dwCookie);
                sinkHelper.m_dwCookie = dwCookie;
                sinkHelper.m_ChangedDelegate = handler;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }

        public void remove_Changed(__Report_ChangedEventHandler handler)
        {
            global::System.Threading.Monitor.Enter(this);
            try
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // count is read before RemoveAt, so count <= 1 below means the removed helper
                    // was the only one. With one helper, count is 1, so the connection point is
                    // released and both fields are set to null.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        __Report_SinkHelper sinkHelper = (__Report_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Each call removes only the first helper whose delegate equals handler.
                        if (sinkHelper.m_ChangedDelegate != null && sinkHelper.m_ChangedDelegate == handler)
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            int dwCookie = sinkHelper.m_dwCookie;
                            this.m_ConnectionPoint.Unadvise(dwCookie);
                            if (count <= 1)
                            {
                                global::System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                                break;
                            }
                            break;
                        }
                    }
                }
            }
            finally
            {
                global::System.Threading.Monitor.Exit(this);
            }
        }

        public void Dispose()
        {
            // Calls Object.Finalize on this instance through reflection, then stops the finalizer
            // from running again.
            typeof(object).GetMethod("Finalize", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            global::System.GC.SuppressFinalize(this);
        }

        private global::System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private global::System.Collections.ArrayList m_aEventSinkHelpers;

        private global::System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
    }
}
