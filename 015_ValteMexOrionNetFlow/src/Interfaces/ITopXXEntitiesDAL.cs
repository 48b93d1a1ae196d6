/*
 * Writes top entities from a reader into a named table, and deletes old entities by type in
 * portions, using an age threshold in hours.
 */
using System.Data;
using ValteMex.Orion.NetFlow.TopXXProcessing;

namespace ValteMex.Orion.NetFlow.Interfaces {
	public interface ITopXXEntitiesDAL {
		void FlushTopXXEntities(string tableName, IDataReader data);
		int DeleteOldEntities(EntityType entityType, int portionSize, int thresholdHoursAge, System.DateTime now);
	}
}
