/*
 * A value type that holds a table name together with a node ID and an interval.
 */
namespace ValteMex.Orion.NetFlow
{
	struct DetailTableInfo
	{
		public string TableName { get; set; }
		public int NodeID { get; set; }
		public int Interval { get; set; }
	}
}
