/*
 * Reads and stores, per aggregated entity name, how many top entities to flush, kept as an integer
 * global setting under a key built from the name. Also finds the oldest and newest StartTime in an
 * entity's NetFlowTopXX table. Reads fall back to 10 when the name is empty or the setting is
 * missing or not an integer. Writes reject non-positive or unchanged values, save the setting, and
 * can add an event that names the entity in localized form. Time lookups catch failures and return
 * DateTime.MaxValue or MinValue instead.
 */
using System;
using System.Data.SqlClient;
using ValteMex.Netflow.Common;
using ValteMex.Netflow.Strings;
using ValteMex.Orion.Common;
using ValteMex.Orion.NetFlow.Interfaces;

namespace ValteMex.Orion.NetFlow.DAL
{
    public class AggregatedEntityDAL : IAggregatedEntityDAL
    {
        private readonly Logging.Log _log = new Logging.Log("AggregatedEntityDAL");
        /// <summary>
        /// {0} receives the entity's ToString() as the table suffix and {1} receives ASC or DESC,
        /// so TOP 1 yields the earliest or latest StartTime.
        /// </summary>
        private const string BOUNDARY_TIME_QURY = "SELECT TOP 1 StartTime \r\nFROM NetFlowTopXX{0}\r\nORDER BY StartTime {1}";
        private const int DEFAULT_ENTITIES_COUNT = 10;

        public int GetTopFlushingCountForEntity(string entityName)
        {
            int retval = DEFAULT_ENTITIES_COUNT;
            if (string.IsNullOrEmpty(entityName))
            {
                _log.ErrorFormat("IAggregatedEntityCountDAL.GetTopFlushingCountForEntity input parameter 'entityName' is null or empty, returning default value: {0}", DEFAULT_ENTITIES_COUNT);
                return retval;
            }
            // TryGetCustomCounterValue leaves retval at -1 or 0 on failure, so it must be reset to
            // the default here.
            if (!TryGetCustomCounterValue(entityName, out retval))
            {
            	_log.ErrorFormat("Custom top entity counters were enabled, but there was no setting for entity [{0}], returning default value: {1}", entityName, DEFAULT_ENTITIES_COUNT);   
                retval = DEFAULT_ENTITIES_COUNT;
            }
            return retval;
        }

        /// <summary>
        /// Sets the value of CustomCounterValue and logs it to eventLog if chosen(in any case log file is created for sure).
        /// </summary>
        public bool SetTopFlushingCountForEntity(string entityName, int value, bool logToEventLog)
        {
            return SetValue(entityName, value, logToEventLog);
        }

        public DateTime OldestEntityAge(AggregatedEntity entity)
        {
        	string query = string.Format(BOUNDARY_TIME_QURY, entity.ToString(), "ASC");
        	try
        	{
	            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
	            {
	                // Any failure of the query or of the DateTime cast falls into the catch below.
	                return (DateTime)SqlHelper.ExecuteScalar(cmd);
	            }
        	} catch (Exception e){
        		_log.WarnFormat("Cannot obtain oldest entity age for entity [{0}]. Using the DateTime.MaxValue", entity.ToString());
        		_log.DebugFormat("Exception during obtaining was:\n{0}", e);
        		// The oldest lookup falls back to MaxValue, while the newest lookup below falls
        		// back to MinValue.
        		return DateTime.MaxValue;
        	}
        }

        public DateTime NewestEntityAge(AggregatedEntity entity)
        {
        	string query = string.Format(BOUNDARY_TIME_QURY, entity.ToString(), "DESC");
        	try
        	{
	            using (SqlCommand cmd = SqlHelper.GetTextCommand(query))
	            {
	                return (DateTime)SqlHelper.ExecuteScalar(cmd);
	            }
        	} catch (Exception e){
        		_log.WarnFormat("Cannot obtain newest entity age for entity [{0}]. Using the DateTime.MinValue", entity.ToString());
        		_log.DebugFormat("Exception during obtaining was:\n{0}", e);
        		return DateTime.MinValue;
        	}
        }

        private static bool TryGetCustomCounterValue(string entityName, out int value)
        {
            value = -1;
            string val;
            // Succeeds only if the setting exists and parses as Int32. A missing setting leaves
            // value at -1, and text like "abc" leaves 0 from TryParse; both return false.
            if (ValteMex.Netflow.Common.GlobalSettingsDAL.TryGetGlobalSetting(Key(entityName), out val) && Int32.TryParse(val, out value))
            {
                return true;
            }
            return false;
        }

        private bool SetValue(string entityName, int value, bool logToEventLog)
        {
            if (string.IsNullOrEmpty(entityName) || value <= 0)
            {
                _log.WarnFormat("Invalid Value or Entity Name. EntityName='{0}', Value='{1}'.", entityName, value);
                return false;
            }

            int currentValue;
            TryGetCustomCounterValue(entityName, out currentValue);
            // currentValue is -1 or 0 when no valid setting exists, so a first positive write goes
            // through. Writing the stored value again returns false with no save and no event.
            if (currentValue == value) { return false; }

            //In case of later localisation, one day, it's the key of localized string (otherwise it is some displayed text)
            string entityNameLocaliz;
            // Only these three names map to resource strings; any other name is shown as given.
            switch (entityName)
            {
                case "Endpoints":
                    entityNameLocaliz = Resources.NTALIBCODE_VB1_38;
                    break;
                case "Applications":
                    entityNameLocaliz = Resources.NTALIBCODE_VB1_22;
                    break;
                case "Conversations":
                    entityNameLocaliz = Resources.NTALIBCODE_VB1_32;
                    break;
                default:
                    entityNameLocaliz = entityName;
                    break;
            }

            try
            {
                // Stored as text with type "int"; a failed save returns false before the log and
                // event steps run.
                ValteMex.Netflow.Common.GlobalSettingsDAL.SetData(Key(entityName), value.ToString(), "int");
            }
            catch (Exception ex)
            {
                _log.ErrorFormat("Following exception thrown during saveing settings value [{0}] for entity [{1}]:\n{2}", value, entityName, ex);
                return false;
            }
            _log.WarnFormat("Updating Top entities to store for entitiy [{0}] from value [{1}] to value [{2}]",entityName, currentValue, value);
            
            if(logToEventLog)
            {
                // An event-log failure is only logged; the method still returns true because the
                // setting was already saved.
                try
                {
                    EventsDAL.InsertEvent(NetFlowEventType.TopXXCountChanged,
                                          string.Format(Resources.NTALIBCODE_MM0_8, value, entityNameLocaliz));
                }
                catch (Exception ex)
                {
                    _log.ErrorFormat("Following exception thrown during logging to eventLog:\n{0}", ex);
                }
            }
            return true;
        }

        private static string Key(string entityName)
        {
            // For example, "Endpoints" gives TopXXAggregationTopToFlushEndpoints; reads and writes
            // share this key.
            return string.Format("TopXXAggregationTopToFlush{0}", entityName);
        }       
    }
}
