/*
 * Declares one query that returns unknown-traffic events as a DataTable.
 */
using System.Data;

namespace ValteMex.Netflow.Web.DALInterfaces
{
    public interface IUnknownTrafficEventsDAL
    {
        DataTable GetEvents();
    }
}
