/*
 * Class ApplicationFilter
 * ---------------------------
 * This Class is a part of the FilterCollection.  It handles filter logic for specifying
 * Application filters and their relation to filterID elements
 */

using System.Linq;
using System.Text;
using System.Collections.Generic;
using System;

namespace ValteMex.Netflow.Reporting
{
    /// <summary>
    /// Application filter for the Netflow reports system.
    /// </summary>
    public class ApplicationFilter : INetflowApplicationFilter
    {
        #region Constants

        /// <summary>
        /// Matches "A:" with an optional "~" for exclusive, then comma-separated port numbers, each
        /// possibly negative and each with an optional ".T" or ".U" suffix, for example
        /// "A:~22.T,-1".
        /// </summary>
        private const string _REGEX_ID = @"^[aA]:~?-?\d+(\.(T|U))?(,-?\d+(\.(T|U))?)*$";

        #endregion

        #region Variables
        private string _filterID = null;
        private readonly bool _exclusive = false;
        private readonly List<string> _applications = null;

        #endregion

        /// <summary>
        /// Class Constructor.  Initializes the FilterID.
        /// </summary>
        /// <param name="newFilterID">FilterID With format<br />
        /// A:o,p,q,r</param>
        public ApplicationFilter(string newFilterID)
        {

            string[] pFilterIDComponents = Utils.ParseFilterID(newFilterID, _REGEX_ID, out _exclusive);

            _filterID = newFilterID;
            _applications = new List<string>();
            foreach (string pFilterIDComponent in pFilterIDComponents)
            {
                _applications.Add(pFilterIDComponent);
            }
        }

        private ApplicationFilter() { }

        /// <summary>
        /// Checks if the list of applications contains an unknown application
        /// </summary>
        public bool ExistUnknownApplication
        {
            get
            {
                // A port of -1 marks the unknown application.
                return _applications.Any(n => new ValteMex.Netflow.Reporting.ReportingDAL.ApplicationID(n).Port == -1);
            }
        }

        #region INetflowApplicationFilter Members
        #region INetflowFilter Members

        /// <summary>
        /// Always a view definition, so FilterCollection.FilterID places it before the source.
        /// </summary>
        public bool IsViewDefinition
        {
            get { return true; }
        }

        /// <summary>
        /// Gets the FilterID of the Filter
        /// </summary>
        /// <value>Returns a String Representation of that particular FilterObject</value>
        public string FilterID
        {
            get { return _filterID; }
        }

        /// <summary>
        /// Gets the WHERE clause of applications.  This is used to filter the datasets and make sure you are displaying the appropriate parts.
        /// </summary>
        /// <value>A string that contains the SQL code to support this filtering capability</value>
        public string FilterSQL(bool ingress, bool egress)
        {
            // Inclusive ids are joined with OR and each one tests "=". Exclusive ids are joined
            // with AND and each one tests "<>". Ingress and egress follow the same rule within a
            // single id, so with both on, exclusive port 22 gives "(SourcePort <> 22 AND DestPort
            // <> 22)".
            string outSQL = _exclusive ? " AND " : " OR ";
            string inComparision = _exclusive ? " <> " : " = ";
            string op = string.Empty;

            StringBuilder result = new StringBuilder();
            result.Append(" ( ");

            foreach (string pApplication in _applications)
            {
                ReportingDAL.ApplicationID applicationId = new ReportingDAL.ApplicationID(pApplication);
                result.AppendFormat("{0}(", op);
                // The unknown application matches ports that are absent from both enabled
                // single-port and multi-port application lists. Its ingress and egress tests are
                // joined with OR, or test IN joined with AND when exclusive.
                if (applicationId.Port == -1)
                {
                    if (ingress)
                        result.Append("SourcePort " + (_exclusive ? "IN" : "NOT IN") + " (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) ");
                    if (egress)
                    {
                        if (ingress)
                            result.Append(outSQL);

                        result.Append("DestPort " + (_exclusive ? "IN" : "NOT IN") + " (SELECT Port FROM ServicePorts WHERE Enabled=1 UNION SELECT AppID FROM MultiPortApps WHERE Enabled=1) ");
                    }
                }
                else
                {
                    result.Append("(");
                    if (ingress)
                        result.AppendFormat("SourcePort {0} {1} ", inComparision, applicationId.Port);
                    if (egress)
                        result.AppendFormat("{0} DestPort {1} {2} ", (ingress ? outSQL : ""), inComparision, applicationId.Port);

                    result.Append(")");

                    // Only inclusive ids restrict the protocol. A flag that is off yields 0, which
                    // no row matches. For TCP only the condition is Protocol = 6 OR Protocol = 0.
                    if (!_exclusive)
                        result.AppendFormat("AND (Protocol = {0} OR Protocol = {1})", Convert.ToInt32(applicationId.TCP) * 6, Convert.ToInt32(applicationId.UDP) * 17);
                }

                result.Append(")");

                op = outSQL;
            }
            result.Append(" ) ");
            return result.ToString();
        }
        

        /// <summary>
        /// Gets the Resource Name of the Filter
        /// </summary>
        /// <value>Returns a String Representation of that particular FilterObject</value>
        public string FilterName
        {
            get
            {
                string myAnd = (_exclusive ? " and " : " or ");
                string delimeter = string.Empty;
                StringBuilder result = new StringBuilder();

                if (_exclusive)
                {
                    result.Append("excluding ");
                }

                for (int i = 0; i < _applications.Count; i++)
                {
                    result.Append(delimeter).Append(ReportingDAL.ApplicationsDAL.GetApplicationName(_applications[i]));
                    // The separator placed before the last name is " or ", or " and " when
                    // exclusive. For three apps the result is "X, Y or Z traffic".
                    if (i == _applications.Count - 2)
                    {
                        delimeter = myAnd;	// Last item in list try to use word "and"
                    }
                    else
                    {
                        delimeter = ", ";
                    }
                }
                result.Append(" traffic");

                return result.ToString();
            }
        }


        /// <summary>
        /// Gets the Filter IDs of the applications.  
        /// Application FilterIDs are essentially the number applications, i.e Port 22 = "22"
        /// </summary>
        /// <value>The IDs (application ports) of the group</value>
        public string[] FilterIDs
        {
            get
            {
                // Returns a copy so callers cannot change the internal list.
                string[] ids = new string[_applications.Count];
                _applications.CopyTo(ids, 0);
                return ids;
            }
        }

        /// <summary>
        /// Gets whether the filter is exclusive
        /// </summary>
        /// <value><b>True</b> if the filter is exclusive, <b>False</b> if not</value>
        public bool IsExclusive
        {
            get { return _exclusive; }
        }

        /// <summary>
        /// Gets whether the filter requires the Flow Correlation Table
        /// </summary>
        /// <value><b>True</b> if the filter utilizes the Flow Correlation Table, <b>False</b> if not</value>
        public bool RequiresCorrelationJoin
        {
            get { return false; }
        }

        #endregion
        #endregion

        /// <summary>
        /// Gets the Prefix of this filter ("A:")
        /// </summary>
        public string Prefix
        {
            get { return "A:"; }
        }

        /// <summary>
        /// This method makes the filter let through the application ids in ids
        /// </summary>
        /// <param name="ids">a set of ids in the filter, as an array of strings</param>
        public void Include(string[] ids)
        {
            
            // On an exclusive filter, including ids means removing them from the excluded set. On
            // an inclusive filter, it means adding them without duplicates. Either way the
            // FilterID is then rebuilt, and it may end up with no ids.
            if (_exclusive)//if exclusive is true currently then its an Exclusion logical relationship
            {
              foreach (string id in ids)
              {
                  if (_applications.Contains(id))
                  {
                      _applications.Remove(id);
                  }
              }
            }
            else// if exclusive is not currently true then that must mean its currently an Inclusive Filter
            {
                foreach (var id in ids)
                {
                    if (!_applications.Contains(id))
                    {
                         _applications.Add(id);
                  }
              }  
           }
             
            // now this puts the IDs back into the correct format 
            StringBuilder newFilter = new StringBuilder(Prefix);                              
             if (_exclusive)
                   {
                       newFilter.Append("~");
                    }

            string delimeter = string.Empty;
            foreach (var id in _applications)
            {
                newFilter.Append(delimeter).Append(id);
                delimeter = ",";
            }
             _filterID = newFilter.ToString();

        }

        /// <summary>
        /// This method makes the filter keep out the applications in ids
        /// </summary>
        /// <param name="ids">an array of application ids</param>
        public void Exclude(string[] ids)
        {
            // This mirrors Include. An inclusive filter drops the ids and an exclusive one adds
            // them. The list may become empty, which FilterCollection.Exclude handles.
            if (!_exclusive)//if exclusive is not currently true then its an Inclusive Filter
            {
                foreach (var id in ids)
                {
                    if (_applications.Contains(id))
                    {
                        _applications.Remove(id);
                    }
                }
            }
            else// if exclusive is true currently then its an Exclusion logical relationship
            {
                foreach (var id in ids)
                {
                    if (!_applications.Contains(id))
                    {
                        _applications.Add(id);
                    }
                }  
            }

            // now this puts the IDs back into the correct format 
            StringBuilder newFilter = new StringBuilder(Prefix);
            if (_exclusive)
                {
                    newFilter.Append("~");
                }

            string delimeter = string.Empty; 
            foreach (string id_ in _applications)
            {               
                newFilter.Append(delimeter).Append( id_);
                delimeter = ",";
            }
            _filterID = newFilter.ToString();

        }

        /// <summary>
        /// Gets the name of the specified filter ID - i.e. the name of the application.
        /// </summary>
        /// <param name="id">An application ID</param>
        /// <returns>Name of the application with the given ID</returns>
        public string GetName(string id)
        {
            return ValteMex.Netflow.Reporting.ReportingDAL.ApplicationsDAL.GetApplicationName(id.Trim());
        }
    }
}
