/*
 * Declares autonomous system data access: reading listing rows by criteria, item count and start
 * index, plus fetch, update and delete by ID.
 */
using System.Data;

namespace ValteMex.Netflow.Web.DALInterfaces
{
    public interface IAutonomousSystemsDAL
    {
        int GetRawData(AutonomousSystemsDALCriteria criteria, int itemCount, int startIndex, out DataTable result);
        void Delete(int asID);
        bool GetAutonomousSystem(int asID, out AutonomousSystemItem autSyst);
        void Update(AutonomousSystemItem autSyst);
    }
}
