using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;

using ValteMex.Netflow.Reporting;
using ValteMex.Logging;

namespace ValteMex.Netflow.Web.UI
{
    /// <summary>
    /// Invisible page control that tracks asynchronous resources across postbacks in view state.
    /// </summary>
    public sealed class AjaxResourceHost : Control
    {
        private const string REFRESH_SCRIPT = " location.reload(true); ";

        private static readonly Log myLog = new Log();
		
        /// <summary>
        /// The getter returns a new empty dictionary when none is stored, so changes persist only
        /// after assigning it back, as RegisterResource does.
        /// </summary>
        public Dictionary<int, object> ResourceRegistry
		{
			get
			{
				if( ViewState[ "ResourceRegistry" ] != null )
					return ( Dictionary<int, object> ) ViewState[ "ResourceRegistry" ];
			
				return new Dictionary<int, object>();
			}
			set
			{
				ViewState[ "ResourceRegistry" ] = value;
			}
		}
		
        /// <summary>
        /// Retrieves the currently active <see cref="AjaxResourceHost"/> from
        /// a given <see cref="Page"/>.
        /// </summary>
        public static AjaxResourceHost GetCurrent(Page page)
		{
			if (page == null)
				throw new ArgumentNullException("page");
			
			return page.Items[typeof(AjaxResourceHost)] as AjaxResourceHost;
		}

		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			// Registers itself in Page.Items so GetCurrent can find it; GetCurrent returns null
			// before OnInit runs.
			Page.Items[typeof(AjaxResourceHost)] = this;
		}
        
		/// <summary>
		/// Determines if all resources marked for Ajax updating have completed.
		/// </summary>
        public bool CheckUpdate()
        {
	        
			// Results are marked live while checked so cleanup cannot discard them mid-check, then
			// unmarked at the end.
			Dictionary<int, object> resources = ResourceRegistry;
			foreach ( int resourceID in resources.Keys )
		        AsyncResultManager.MarkResultAsLive( resources[ resourceID ], true );
            
		   	bool retValue = true;
		   	foreach( int resourceID in resources.Keys )
		    {
		        // Finished flags live in view state, so resources completed on an earlier postback
		        // are skipped.
		        if( !Finished( resourceID ) ) // Only check ones who have no returned yet
		        {
		            TopXXBase resource = FindResource( resourceID, Page );
		            try
		            {
		                if (!Cancelled(resourceID))
		                {
		                    IAsyncNTAResult Async = AsyncResultManager.GetResult(resources[resourceID]);
		
		                    // A resource is finished only when its query is done and it reports
		                    // that binding succeeded.
		                    if( Async.IsCompleted && resource.FinishDataBinding())
		                        SetFinished( resourceID );
		                }
		                else
		                {
                            // Cancelled resources are bound with whatever data exists and closed
                            // without waiting for the query.
                            resource.FinishDataBinding();
                            SetFinished(resourceID);
		                }
		            }
		            catch ( KeyNotFoundException keyEx )
		            {
		            	// Expired, we no longer want to wait on this resource
		                resources.Remove( resourceID  );
                        // The dictionary was just changed during enumeration, so the method
                        // returns at once and reports not all finished.
                        ForceFinish(resourceID, keyEx, resource);
                        return false;
		            }
		            catch (Exception exception)
		            {
                        // Other errors mark the resource finished with an error so later checks
                        // stop waiting on it.
                        ForceFinish(resourceID, exception, resource);
		            }
		        }
		        
		        retValue = retValue&&Finished( resourceID ); // Been returned or was already complete...
		    }
            
		   	foreach ( int resourceID in resources.Keys )
		        AsyncResultManager.MarkResultAsLive( resources[ resourceID ], false );
			// Cleanup any queries that might still be around
			AsyncResultManager.CleanUp();
			// True only when every registered resource is finished.
			return retValue;
        }

        /// <summary>
        /// Logs the failure, marks the resource done and flags its error before attempting a final
        /// bind, whose own errors are only logged.
        /// </summary>
        private void ForceFinish(int controlID, Exception exception, TopXXBase resource)
        {
            myLog.ErrorFormat("Message: {1};{0}Stack trace: {2};{0}Resource: {3}", Environment.NewLine, exception.Message,
                exception.StackTrace, resource, exception);

            SetFinished(controlID);
            resource.HasError = true;
            try
            {
                resource.FinishDataBinding();
            }
            catch (Exception finishException)
            {
                myLog.Error(finishException.Message, finishException);
            }            
        }

        /// <summary>
        /// Adds the resource to our list on which to wait for completion.
        /// </summary>
        public void RegisterResource( int resourceID, object resultKey )
        {
        	// 	Keep track of the state
			Dictionary<int, object> resources = ResourceRegistry;
			// Registering the same resource ID twice throws ArgumentException.
			resources.Add( resourceID, resultKey );
			ResourceRegistry = resources;
        }

        /// <summary>
        /// Retrieves the result key for a given resource.
        /// </summary>
        public object GetKey( int resourceID )
        {
        	// Throws KeyNotFoundException for an unregistered ID.
        	return ResourceRegistry[ resourceID ];
        }

        /// <summary>
        /// Determines if a resource is waiting for completion.
        /// </summary>
        public bool Pending( int resourceID )
        {
        	return ResourceRegistry.ContainsKey( resourceID ) && !Finished( resourceID );
        }

        /// <summary>
        /// Determines if a resource has been completed.
        /// </summary>
        public bool Finished( int resourceID )
        {
            // Completion is the presence of an "R:{id}" view state entry; nothing removes it.
            return ( null != ViewState[ string.Format( "R:{0}", resourceID )] );
        }

        /// <summary>
        /// Cancel all resources
        /// </summary>
        public void CancelAll()
        {
            Dictionary<int, object> resources = ResourceRegistry;
            foreach (int resourceID in resources.Keys)
            {
                if (!Finished(resourceID)) // Only check ones who have not returned yet
                {
                    TopXXBase resource = FindResource(resourceID, Page);
                    try
                    {
                        IAsyncNTAResult Async = AsyncResultManager.GetResult(resources[resourceID]);
                        Async.Cancel();                        
                        resource.FinishDataBinding();
                    }
                    catch (Exception ex)
                    {
                        myLog.Debug(ex.Message, ex);
                    }
                }
                // Every resource is marked cancelled, including ones already finished.
                SetCancelled(resourceID);
            }
        }

        /// <summary>
        /// Determines of a resource has been cancelled
        /// </summary>
        public bool Cancelled(int resourceID)
        {
            // Cancellation is the presence of an "RC:{id}" view state entry.
            return (null != ViewState[string.Format("RC:{0}", resourceID)]);
        }

        /// <summary>
        /// Cancel a specified resource
        /// </summary>
        public void Cancel(int resourceID)
        {
            try
            {
                object resultKey = ResourceRegistry[resourceID];    //This will throw KeyNotFound if the resultKey has 
                                                                    //expired (e.g. user clicked away and came back)
                IAsyncNTAResult Async = AsyncResultManager.GetResult(resultKey);
                Async.Cancel();

            } catch (Exception ex)
            {
                myLog.DebugFormat("Caught exception cancelling query for ResourceID {0}: {1}", resourceID, ex);
            }
            // Marked cancelled even if the query could not be found or stopped.
            SetCancelled(resourceID);
        }

        /// <summary>
        /// Renders nothing; the control only carries state.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
        }

		/// <summary>
        /// Marks a resource as having been cancelled.
        /// </summary>
		private void SetCancelled(int resourceID)
        {
            ViewState[string.Format("RC:{0}", resourceID)] = true;
        }

        private void SetFinished( int resourceID )
        {
            ViewState[ string.Format( "R:{0}", resourceID )] = true;
        }

        /// <summary>
        /// Finds a resource given on a resourceID.
        /// </summary>
        private TopXXBase FindResource( int resourceID, Control root )
        {
            foreach( Control c in root.Controls )
            {
                // Try and cast into our control
                TopXXBase res = c as TopXXBase;
                if( null != res )
                {
                    if( res.Resource.ID != resourceID )
                        continue;
                    return res;
                }
                else
                {
                    res = FindResource( resourceID, c );
                    if( null != res )
                        return res;
                }
            }
            
            return null;
        }
    }
}
