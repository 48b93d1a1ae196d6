/*
 * Binds "Top XX" report resources either synchronously (GetData, then the normal DataBind) or
 * asynchronously through the page's AjaxResourceHost and AsyncResultManager. In async mode,
 * DataBind starts a request, registers it under the resource ID and shows the loading control.
 * Later, FinishDataBinding is called to collect the result, possibly start a follow-up request
 * over fewer intervals, and switch visibility among the error, report and loading controls. OnInit
 * wires the loading control's cancel events. OnLoad emits client script that cancels the page's
 * registered requests when the page unloads. Each pass ends by forcing the enclosing UpdatePanel
 * to refresh.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Web;
using System.Linq;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using ValteMex.Logging;
using ValteMex.Netflow.Config;
using ValteMex.Netflow.Reporting;
using ValteMex.Netflow.Web.Utility;
using ValteMex.Orion.Web.UI;

namespace ValteMex.Netflow.Web.UI
{
    public abstract class TopXXBase : BaseResourceControl
    {
        /// <summary>
        /// An ItemCount equal to this value means no limit and removes "Top XX" from the title.
        /// </summary>
        protected const int UNLIMITED_ITEM_COUNT = -1;
        private static readonly Log _log = new Log();

        private bool _hasError = false;
        private int _defaultItemCount = 5;
        private bool _allowEditItemCount = true;
        private bool _allowUnlimitedItemCount;
        private ReportingDS _datasource;

        protected abstract ReportingDS GetData();
        protected TopXXBase() { }

        protected abstract System.Web.UI.Control ErrorControl { get; }
        protected abstract System.Web.UI.Control ReportControl { get; }
        protected abstract System.Web.UI.Control LoadingControl { get; }
        protected abstract IAsyncNTAResult BeginGetData();
        protected abstract IAsyncNTAResult BeginGetDataResult(int interval);

        public ReportingDS DataSource
        {
            get { return _datasource; }
            set { _datasource = value; }
        }

        /// <summary>
        /// Any failure to find the page's AjaxResourceHost becomes null. The async paths below
        /// treat null as "no async host", and Finished, Pending and Cancelled then all return
        /// false.
        /// </summary>
        private AjaxResourceHost AjaxHost
        {
            get
            {
                try
                {
                    return AjaxResourceHost.GetCurrent( Page );
                }
                catch
                {
                    return null;
                }
            }
        }

        public bool HasError
        {
            get { return _hasError; }
            set { _hasError = value; }
        }

        public virtual bool UseAsyncBinding
        {
            // Async binding needs both an Ajax host on the page and the module configuration
            // switch turned on.
            get { return AjaxHost != null && ModuleConfig.UseAsync; }
        }

        /// <summary>
        /// Derived reports override this to report partial data, which keeps the report visible
        /// under a transparent loading overlay while more data arrives.
        /// </summary>
        protected virtual bool ContainsData()
        {
            return false;
        }

        public bool Finished
        {
            get { return AjaxHost != null && AjaxHost.Finished( Resource.ID ); }
        }

        public bool Pending
        {
            get { return AjaxHost != null && AjaxHost.Pending( Resource.ID ); }
        }

        public bool Cancelled
        {
            get { return AjaxHost != null && AjaxHost.Cancelled( Resource.ID ); }
        }

        public sealed override string DisplayTitle
        {
            // For example, Title "Top XX Applications" with ItemCount 10 gives "Top 10
            // Applications". With an unlimited count it gives " Applications", keeping the leading
            // space.
            get { return this.ItemCount == UNLIMITED_ITEM_COUNT ? this.Title.Replace( "Top XX", "" ) : this.Title.Replace( "XX", this.ItemCount.ToString() ); }
        }

        protected int ItemCount
        {
            // Read from the resource property "MaxMessages", falling back to DefaultItemCount (5
            // unless a subclass changes it).
            get { return this.GetIntProperty( "MaxMessages", this.DefaultItemCount ); }
        }

        protected virtual ChartType ChartType
        {
            get
            {
                // Names are compared ignoring case. Any value other than the two pie names,
                // including a missing one, gives an area chart.
                string type = GetStringValue( "ChartType", "Area Chart" );
                if (type.Equals( "2D Pie Chart", StringComparison.InvariantCultureIgnoreCase )) {
                    return ChartType.Pie2D;
                }
                else if (type.Equals( "3D Pie Chart", StringComparison.InvariantCultureIgnoreCase )) {
                    return ChartType.Pie3D;
                }
                else {
                    return ChartType.Area;
                }
            }
        }

        protected ChartStyle ChartStyle
        {
            get
            {
                // Only "No Chart" turns the chart off; every other value keeps it.
                string style = GetStringValue( "ResourceStyle", "Chart" );
                if( style.Equals( "No Chart", StringComparison.InvariantCultureIgnoreCase ) ) {
                    return ChartStyle.NoChart;
                }

                return ChartStyle.Chart;
            }
        }

        public override string DetachURL
        {
            get
            {
                return String.Format( "/Orion/TrafficAnalysis/DetachResource.aspx?ResourceID={0}&NetObject={1}", Resource.ID, Page.Request.QueryString["NetObject"] );
            }
        }
         
        protected bool AllowedUnlimitedItemCount
        {
            get
            {
                return _allowUnlimitedItemCount;
            }
            set
            {
                _allowUnlimitedItemCount = value;
            }
        }

        protected int DefaultItemCount
        {
            get
            {
                return _defaultItemCount;
            }
            set
            {
                _defaultItemCount = value;
            }
        }

        protected bool AllowEditItemCount
        {
            get
            {
                return _allowEditItemCount;
            }
            set
            {
                _allowEditItemCount = value;
            }
        }

        protected virtual bool IsAllowed()
        {
            return true;
        }

        /// <summary>
        /// By default the previously collected result IDs are ignored, and only the interval count
        /// is passed on to the one-argument overload.
        /// </summary>
        protected virtual IAsyncNTAResult BeginGetDataResult(int interval, System.Collections.ArrayList ids)
        {
            return this.BeginGetDataResult( interval );
        }

        protected bool InlineRendering
        {
            get
            {
                bool _bInlineRendering = false;
                // A missing or unparsable InlineRendering request value counts as false. Inline
                // rendering forces synchronous binding even when async is available.
                if (bool.TryParse(this.Page.Request["InlineRendering"], out _bInlineRendering))
                {
                    return _bInlineRendering;
                }
                return false;
            }
        }

        protected override void OnLoad( EventArgs e )
        {
            // A disallowed resource hides itself and skips the base OnLoad as well as the script
            // registration.
            if( !IsAllowed() ) {
                Visible = false;
                return;
            }

            base.OnLoad( e );
            // The cancel script is added only on the first, non-postback request, and only when
            // binding is async and not inline.
            if( !Page.IsPostBack && this.UseAsyncBinding && (!this.InlineRendering) ) {
                string script = "<script type=\"text/javascript\">";

                string idList = "";

                var reg = AjaxHost.ResourceRegistry;
                if (reg != null)
                {
                    // Builds a '|'-terminated list of registry values. For example, two registered
                    // values a and b give "a|b|", which is passed to the page's OnClientUnloadPage
                    // method when the browser unloads.
                    foreach (object ro in reg.Values)
                    {
                        idList += ro.ToString() + "|";
                    }

                    script += @"
    function endRequest(sender, e) 
    {
        err = e.get_error();
                    
        if (err != null)        
        {
            if (err.name == 'Sys.WebForms.PageRequestManagerServerErrorException')          
            {
                // In FireFox error message ends with 0
                if (err.message.indexOf(': 0') > 0) 
                {
                    e.set_errorHandled(true);                    
                }

                // In IE we can warn user that he can modify master page to avoid 404 error
                if (err.message.indexOf(': 404') > 0)
                {
                    alert(err.message+'\n\n'+'This error message could be caused by action=\'#\' in \\Web\\Orion\\MasterPage.master file.\nTry to remove action statement from the file.');
                    e.set_errorHandled(true);   // to avoid showing err. message twice
                }
            }
        } // err != null
    } // endRequest
    
    function succeedRequestResult( result, ctrl ){}
    function failedRequestResult( result, ctrl ){}

    function OnUnload()
    {                         
        // call storno for this resource list.
        PageMethods.OnClientUnloadPage('" + idList + @"', succeedRequestResult, failedRequestResult);        
    }

    // suppress warning message on FF, it's harmless. 
    // when we press F5 and page is not fully loaded we've got error Sys.WebForms.PageRequestManagerParserErrorException.
    // For now we suppress this error. TODO: more investigation
    Sys.WebForms.PageRequestManager.getInstance().add_endRequest(endRequest);                   

    // register unload event    
    this.onunload = function(){ OnUnload(); }

    </script>";

                    // The fixed key "cancelall" makes the page emit this script once, however many
                    // TopXX resources are on the page.
                    Page.RegisterStartupScript( "cancelall", script );
                }
            }
        }

        protected override void OnInit( EventArgs e )
        {
            base.OnInit( e );
            CSSUtils.AddStylesheet( "/Orion/TrafficAnalysis/styles/Chart.css", Page );

            // Cancel events are attached only when the loading control implements ILoadingUI.
            // Otherwise the user has no cancel hook.
            ILoadingUI loadingControl = this.LoadingControl as ILoadingUI;
            if( loadingControl != null ) {
                loadingControl.Cancel += OnCancel;
                loadingControl.CancelAll += OnCancelAll;
            }
        }

        public string SessionIDResourceName
        {
            get
            {
                return Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Sealed so that every derived report goes through the same pending, finished and
        /// cancelled checks before any data is gathered.
        /// </summary>
        public sealed override void DataBind()
        {
            // If this resource is cancelled, or still pending, or has already completed we should not start a new
            // gather data task.
            if( Pending || Finished || Cancelled ) {
                // A request already exists or has ended for this resource, so the report is hidden
                // and FinishDataBinding is left to show results.
                ReportControl.Visible = false;
                return;
            }

            if( this.UseAsyncBinding && (!this.InlineRendering) ) {
                try
                {
                    // The subtitle carries the reporting period, which fixes how many intervals
                    // the first request covers.
                    TimePeriod tp = new TimePeriod( this.SubTitle );

                    AsyncResultManager.RemoveRequest( SessionIDResourceName );

                    IAsyncNTAResult ar = this.BeginGetDataResult( tp.IntervalsCount );
                    object res = AsyncResultManager.AddResult( ar, SessionIDResourceName, tp.IntervalsCount );

                    // Registering under the resource ID is what later lets Pending, Finished,
                    // Cancelled and GetAsyncKey locate this request.
                    AjaxHost.RegisterResource( Resource.ID, res );
                    LoadingControl.Visible = true;
                    ReportControl.Visible = false;
                }
                catch (InvalidOperationException)
                {
                    // Stale async results are purged before the exception is rethrown to the
                    // caller.
                    AsyncResultManager.CleanUp(AsyncResultManager.ActivityTimeout, false);
                    throw;
                } 
            }
            else {
                DoSynchronousDataBind();
            }
        }

        private void OnCancelAll( object sender, EventArgs e )
        {
            AjaxHost.CancelAll();
        }

        private void OnCancel( object sender, EventArgs e )
        {
            try {
                this.AjaxHost.Cancel( this.Resource.ID );
                // After cancelling, FinishDataBinding runs so the loading control shows the
                // cancelled state. Errors here are only logged at debug level.
                this.FinishDataBinding();
            }
            catch( Exception ex ) {
                _log.DebugFormat( "Caught exception during Cancel event: {0}", ex );
            }
        }

        private void DoSynchronousDataBind()
        {
            try {
                this.ErrorControl.Visible = false;
                this.ReportControl.Visible = true;

                this.DataSource = GetData();
                base.DataBind();
            }
            catch( InvalidOperationException ex ) {
                // A missing node for this resource hides the whole control instead of showing the
                // error panel. Other errors show the error control.
                if( ex.Message.Contains( "No information found for NodeID" ) ) {
                    this.Visible = false;
                }
                else {
                    this.ShowError( ex );
                }
            }
            catch( Exception ex ) {
                this.ShowError( ex );
            }
        }

        private void ShowError( Exception e )
        {
            _log.InfoFormat( "Error in DataBind: {0}", e );
            this.ErrorControl.Visible = true;
            this.ReportControl.Visible = false;
        }

        /// <summary>
        /// Returns true when no more data is expected: either the last request finished or an
        /// exception was handled here. It returns false while follow-up requests are still needed
        /// or the request was cancelled.
        /// </summary>
        public bool FinishDataBinding()
        {
            bool finished = false;

            try {
                bool cancelled = false;
                // Keeps its default (null data, 0) unless a completed result is removed below, so
                // the progress and binding steps also work when the request is not yet complete.
                KeyValuePair<ReportingDS, int> kp = new KeyValuePair<ReportingDS, int>();
                IAsyncNTAResult iar = null;

                try
                {
                    iar = AsyncResultManager.GetResult( GetAsyncKey() );

                    if (!iar.IsCancelled)
                    {
                        if( iar.IsCompleted )
                        {
                            // Removing the result takes the data set and a remaining-interval
                            // count out of the manager, so each completed result is consumed once.
                            kp = AsyncResultManager.RemoveResult( GetAsyncKey(), this.Resource.Name );
                            TimePeriod tp = iar.Period;

                            // A follow-up request is started only for area charts with intervals
                            // left whose filters load by intervals. Any other completed result
                            // marks binding as finished.
                            if (kp.Value > 0 && ChartType == ChartType.Area && FilterCollection.LoadByIntervals(Resource.Name, iar.IsProgressive))
                                {
                                    int count = 1;
                                    // Example: with 10 intervals in the period, a remaining count
                                    // of 10 makes count 2, so the next request covers 8 intervals.
                                    // A remaining count of 6 makes it 1, giving 5.
                                    if (kp.Value == tp.IntervalsCount)
                                    {
                                        count++;
                                    }

                                    ArrayList ids = AsyncResultManager.GetResultIDs( GetAsyncKey() );

                                    IAsyncNTAResult newiar = this.BeginGetDataResult( kp.Value - count, ids );

                                    // The follow-up request is stored under the same Ajax key so
                                    // the next FinishDataBinding call finds it.
                                    AsyncResultManager.AddResult( newiar, AjaxHost.GetKey( Resource.ID ), kp.Value - count );
                                }
                        else
                        {
                            finished = true;
                        }
                            // done getting data
                        }
                    }
                    else
                    {
                        // A missing key is treated like a cancellation, so the user sees the
                        // cancelled loading state instead of an error.
                        cancelled = true;
                    }
                }
                catch ( KeyNotFoundException )
                {
                    // The key cannot be found if this has been cleared from the cache, return that data is not
                    // available.  Possibly this happens from a timeout on the async request.
                    cancelled = true;
                }

                // Either the async result or the Ajax host may report cancellation, and both lead
                // to the same display.
                if( cancelled || Cancelled ) {
                    // The underlying Async request was cancelled
                    if( this.LoadingControl is ILoadingUI ) {
                        ( this.LoadingControl as ILoadingUI ).SetCancelled();
                    }
                    this.ReportControl.Visible = false;
                    this.ErrorControl.Visible = false;
                    this.LoadingControl.Visible = true;
                }
                else if( this.HasError ) {
                    // There was an error during data gather or display
                    this.LoadingControl.Visible = false;
                    this.ReportControl.Visible = false;
                    this.ErrorControl.Visible = true;
                }
                else {
                    // We've got our data
                    this.DataSource = kp.Key;
                    this.ReportControl.Visible = true;
                    base.DataBind( true );
                }

                if( !finished && !cancelled ) {
                    // We still need more data                                         
                    ILoadingUI loadingUI = this.LoadingControl as ILoadingUI;
                    if( loadingUI != null ) {
                        // Progress is the share of intervals already done. For example, 10
                        // intervals with 6 remaining gives (10-6)*100/10 = 40 percent.
                        loadingUI.EnableProgressbar( iar.IsProgressive, (iar.Period.IntervalsCount - kp.Value) * 100 / iar.Period.IntervalsCount );
                    }
                    this.LoadingControl.Visible = true;
                    this.ReportControl.Visible = false;
                    // When a derived report already holds data, the report stays visible, and
                    // these styles lift the loading control over it as a transparent layer.
                    if( this.ContainsData() && (this.ReportControl is TopXXReportBase) ) {
                        this.ReportControl.Visible = true;
                        if( loadingUI != null ) {
                            loadingUI.AddStyle( "top", "-230px" );
                            loadingUI.AddStyle( "margin-top", "-70px" );
                            loadingUI.AddStyle( "z-index", "101" );
                            loadingUI.AddStyle( "position", "relative" );
                            loadingUI.AddStyle( "background-color", "transparent" );
                        }
                    }
                }
                else if( finished ) {
                    this.LoadingControl.Visible = false;
                }
            }
            catch( Exception ex ) {
                _log.Error( "Caught exception in FinishDataBinding.", ex );

                this.HasError = true;
                this.ErrorControl.Visible = true;
                this.LoadingControl.Visible = false;
                this.ReportControl.Visible = false;
                this.DoUpdate();
                // After an error, true is returned so the caller stops polling for this resource.
                return true;
            }

            // update the Async data panel only at the end of the data binding
            this.DoUpdate();

            // The panel is refreshed once per call, after all visibility changes have been made.
            return finished;
        }

        private object GetAsyncKey()
        {
            // Async keys only exist through the Ajax host, so calling this without one throws.
            if( this.AjaxHost == null ) {
                throw new InvalidOperationException( "Async key unavailable when page does not contain an AjaxResourceHost." );
            }

            return this.AjaxHost.GetKey( this.Resource.ID );
        }

        /// <summary>
        /// Walks up the parent chain to the nearest control whose type is exactly
        /// System.Web.UI.UpdatePanel, matched by full name ignoring case. It calls that control's
        /// public Update method by reflection. Without such an ancestor, nothing happens.
        /// </summary>
        private void DoUpdate()
        {
            // Trick to get an update
            Control control = this;
            while( control != null ) {
                if( control.GetType().FullName.Equals( "System.Web.UI.UpdatePanel", StringComparison.InvariantCultureIgnoreCase ) ) {
                    Type t = control.GetType();
                    MethodInfo mi;
                    mi = t.GetMethods().Where( ( method ) => method.Name == "Update" ).FirstOrDefault();

                    mi.Invoke( control, null );
                    break;
                }

                control = control.Parent;
            }
        }
    }
}
