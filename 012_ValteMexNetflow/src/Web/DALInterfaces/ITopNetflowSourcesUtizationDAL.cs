/*
 * Declares one query that returns the top sources as a DataTable, limited by count.
 */
using System.Data;

namespace ValteMex.Netflow.Web.DALInterfaces
{
    public interface ITopNetflowSourcesUtizationDAL
    {
        DataTable GetTopSources(int count);
    }
}
