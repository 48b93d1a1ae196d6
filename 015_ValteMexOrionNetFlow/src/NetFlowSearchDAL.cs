/*
 * Bulk-copies rows from a caller's data reader into the address search table or the port search
 * table. A null reader is rejected before any copy starts.
 */
using System.Data;
using ValteMex.Logging;
using ValteMex.Orion.Common;

namespace ValteMex.Orion.NetFlow
{
	internal class NetFlowSearchDAL: INetFlowSearchDAL
	{
	    private static readonly Log _log = new Log();

	    public void AddAddresses (IDataReader reader) {
	        if (reader == null)
	            throw new System.ArgumentNullException ("reader");
	        SqlHelperExtensions.ExecuteBulkCopy ("NetFlowSearchByAddress" /* destinationTable */, reader);
	    }

	    public void AddPorts (IDataReader reader) {
	        if (reader == null)
	            throw new System.ArgumentNullException ("reader");
	        SqlHelperExtensions.ExecuteBulkCopy ("NetFlowSearchByPort" /* destinationTable */, reader);
	    }
	}
}
