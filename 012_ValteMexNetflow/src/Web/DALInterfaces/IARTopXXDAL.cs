/*
 * Defines sort columns for autonomous system listings, plus a sort direction whose None, Ascending
 * and Descending values equal SortStyle's.
 */
namespace ValteMex.Netflow.Web.DALInterfaces
{
    public enum AutonomousSystemSortColumn
    {
        ID = 0,
        Name = 1,
        Country = 2,
        Organization = 3,
        RegistrationDate = 4,
        LastUpdated = 5
    }

    public enum AutonomousSystemSortStyle
    {
        None = 0,
        Ascending = 1,
        Descending = 2,
    }
}
