/*
 * Describes a flow filter: ids, names and prefix, SQL built for the chosen ingress and egress
 * directions, and ids to include or exclude.
 */
namespace ValteMex.Netflow.Reporting
{
	public interface INetflowFilter
	{
		bool IsViewDefinition { get;}
		string FilterID { get;}
		string FilterSQL(bool ingress, bool egress);
		string FilterName { get;}
		string GetName(string id);
		string[] FilterIDs { get;}
		bool IsExclusive { get;}
		bool RequiresCorrelationJoin { get;}
		string Prefix { get;}
		void Include(string[] ids);
		void Exclude(string[] ids);
	}
}
